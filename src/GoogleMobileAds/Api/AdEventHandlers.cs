using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the ad failedToLoad message.
        /// </summary>
        /// <value>The message describing the failedToLoad event.</value>
        public string Message { get; set; }
    }


    /// <summary>
    /// Event args passed when a Custom Native Template ad loaded.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        ///  The custom native template ad loaded.
        /// </summary>
        /// <value>The custom native ad loaded.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
