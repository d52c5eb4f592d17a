// Stand-in for the Google Mobile Ads SDK: no ad network is reached. A request loads at once, and
// showing an ad prints one line with its unit id.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Engine.Log("ad: interstitial " + adUnitId);
        }
    }

    public class CustomNativeTemplateAd { }
}
