/*
 * Drives the game's front-end menu with Unity's immediate-mode GUI: a set of boolean flags decides
 * which screens OnGUI draws on each pass, and button clicks either flip those flags or load a
 * scene by build index. Start computes every button rectangle once from the screen size.
 * HoverControl then runs at the top of each OnGUI pass and swaps each rectangle between its normal
 * and slightly larger pressed variant. Apart from the weapon and gun flags, the screen flags and
 * pageNo are static, and Escape in Update walks them back one step. Level unlocks are read from
 * PlayerPrefs keys such as "level2", and an Android activity indicator is shown while a scene
 * loads.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;


/// <summary>
/// ButtonSkin must hold at least 50 custom styles, because OnGUI indexes customStyles up to 49. The
/// index decides each screen's background or button art, so reordering the skin's style list
/// changes what every screen shows.
/// </summary>
public class MenuController : MonoBehaviour {

	/// <summary>
	/// The weapon and gun flags are instance fields, unlike the static flags below. They start
	/// false whenever this component is created, and only the weapon screen's button moves control
	/// from weapon to gun.
	/// </summary>
	private bool isWeaponSelection = false;
	private bool isGunSelection=false;
	/// <summary>
	/// Static fields belong to the type, not to the component, so they keep their values across
	/// Application.LoadLevel. When the menu scene is loaded again, it reopens on whichever screen
	/// was last active.
	/// </summary>
	public static bool isModeSelection = false;
	public static bool isGroundMode = false;
	public static bool isVehicleMode = false;
	public static bool isHeliMode = false;
	public static bool isLevelsSelection=false;
	public GUISkin ButtonSkin;

	public static bool isMainMenu = true;
	/// <summary>
	/// Holds 1 or 2, the page shown inside a mode screen. It is shared by the ground, vehicle and
	/// heli screens, so a page chosen in one mode also applies in the others.
	/// </summary>
	public static int pageNo = 1;
	/// <summary>
	/// Each button has three rects. ButtonSizeSetting fills the Normal and Hover ones. HoverControl
	/// copies one of them into the unsuffixed rect, which is the one drawn and hit-tested. Until
	/// the first HoverControl call, the unsuffixed rect keeps its default zero size.
	/// </summary>
	Rect playRect;
	Rect playRectNormal;
	Rect playRectHover;
	
	Rect rateRect;
	Rect rateRectNormal;
	Rect rateRectHover;
	
	Rect moreRect;
	Rect moreRectNormal;
	Rect moreRectHover;
	
	Rect exitRect;
	Rect exitRectNormal;
	Rect exitRectHover;

	Rect backRect;
	Rect backRectNormal;
	Rect backRectHover;

	Rect nextRect;
	Rect nextRectNormal;
	Rect nextRectHover;

	Rect backStyleRect;
	Rect backStyleRectNormal;
	Rect backStyleRectHover;
	
	Rect nextStyleRect;
	Rect nextStyleRectNormal;
	Rect nextStyleRectHover;


	/// <summary>
	/// The First/Second/ThirdLevel rects are reused as the three card slots on all three mode
	/// screens.
	/// </summary>
	Rect GroundModeRect;
	Rect GroundModeNormal;
	Rect GroundModeHover;
	Rect WeaponRect;
	Rect WeaponNormal;
	Rect WeaponHover;
	Rect GunRect;
	Rect GunNormal;
	Rect GunHover;
	
	Rect VehicleModeRect;
	Rect VehicleModeNormal;
	Rect VehicleModeHover;

	Rect HeliModeRect;
	Rect HeliModeNormal;
	Rect HeliModeHover;

	Rect FirstLevelRect;
	Rect FirstLevelNormal;
	Rect FirstLevelHover;

	Rect SecondLevelRect;
	Rect SecondLevelNormal;
	Rect SecondLevelHover;

	Rect ThirdLevelRect;
	Rect ThirdLevelNormal;
	Rect ThirdLevelHover;

	/// <summary>
	/// These twelve rects form the 4-by-3 grid on the levels screen. They are numbered row by row.
	/// </summary>
	Rect level1Rect;
	Rect level1RectNormal;
	Rect level1RectHover;
	
	Rect level2Rect;
	Rect level2RectNormal;
	Rect level2RectHover;
	
	Rect level3Rect;
	Rect level3RectNormal;
	Rect level3RectHover;
	
	Rect level4Rect;
	Rect level4RectNormal;
	Rect level4RectHover;
	
	Rect level5Rect;
	Rect level5RectNormal;
	Rect level5RectHover;
	
	Rect level6Rect;
	Rect level6RectNormal;
	Rect level6RectHover;
	
	Rect level7Rect;
	Rect level7RectNormal;
	Rect level7RectHover;
	
	Rect level8Rect;
	Rect level8RectNormal;
	Rect level8RectHover;
	
	Rect level9Rect;
	Rect level9RectNormal;
	Rect level9RectHover;
	
	Rect level10Rect;
	Rect level10RectNormal;
	Rect level10RectHover;

    Rect level11Rect;
    Rect level11RectNormal;
    Rect level11RectHover;

    Rect level12Rect;
    Rect level12RectNormal;
    Rect level12RectHover;

	//****Ads*****

	private static bool IsMenuAd = false;
	private static bool IsLevelsAd = false;
	
	private int currentLevel = 1;

	/// <summary>
	/// Assigned only by RequestInterstitial. It stays null until that method runs.
	/// </summary>
	private InterstitialAd interstitial;

	/// <summary>
	/// This style is used only for the earnings number on the weapon and gun screens, so it needs a
	/// font and a colour set in the Inspector.
	/// </summary>
	public GUIStyle fontStyle;

	/// <summary>
	/// ButtonSizeSetting must run before OnGUI draws anything, because every rect is zero-sized
	/// until it does. All layout comes from the screen size read here.
	/// </summary>
	void Start () {

		if(!IsMenuAd){
			IsMenuAd = true;
		}

		ButtonSizeSetting ();

	}

	/// <summary>
	/// Creates a new ad object for the unit id and starts loading it. Any previously held
	/// interstitial is replaced by this call.
	/// </summary>
	private void RequestInterstitial(){
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		    // Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitId);
		// A default request built with no extra parameters.
		AdRequest request = new AdRequest.Builder ().Build ();
		    // Load the interstitial with the request.
		interstitial.LoadAd (request);	
	}
	
//**** Admob Ads *****/

	private void loadDisplayAd() {
	}

	/// <summary>
	/// Handles Escape, which on Android is also sent by the hardware back key. Only mode selection
	/// and the three mode screens react to it. On the main, levels, weapon and gun screens, Escape
	/// does nothing.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(isModeSelection){
				isMainMenu = true;
				isModeSelection = false;
			}
			else if(isGroundMode || isVehicleMode || isHeliMode){
				isModeSelection = true;
				isGroundMode = false;
				isVehicleMode = false;
				isHeliMode = false;
			}
		}

		// Polled every frame. The indicator is started again on each frame while a scene load is
		// still in progress.
		if(Application.isLoadingLevel)
		{
			Loading();
		}
	}
	/// <summary>
	/// Unity calls OnGUI several times per frame, once for layout, once for repaint and once for
	/// each input event. The screen blocks are separate ifs rather than else-ifs, so if two flags
	/// are true at once both screens are drawn, and the later block lies on top.
	/// </summary>
	void OnGUI()
	{

		// Text size scales with screen width. For example, at a width of 1280 the font size is
		// (int)(1280 * 0.05) = 64.
		ButtonSkin.customStyles [47].fontSize = (int)(Screen.width * 0.05f);
		ButtonSkin.customStyles [47].normal.textColor = Color.yellow;
		// Must run before any button is drawn, so that buttons use this pass's pressed or normal
		// rect.
		HoverControl ();
		if (isMainMenu) {
			
			// Reverses the pause set by Play, so audio resumes whenever the main menu is showing.
			// The editor is skipped.
			if(!Application.isEditor)
			{
			 AudioListener.pause = false;
			}
			// An empty string with a style draws only that style's background image, here
			// stretched over the whole screen.
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [11]);
			GUI.Label (new Rect (Screen.width * 0.01f, Screen.height * 0.01f, Screen.width * 0.6f, Screen.height * 0.3f), string.Empty, ButtonSkin.customStyles [48]);
			
			// Play leads to mode selection, not to the levels grid. Nothing in this class sets
			// isLevelsSelection to true.
			if (GUI.Button (playRect, "Play", ButtonSkin.customStyles [47])) {
				isMainMenu = false;
				isModeSelection = true;
				AudioListener.pause = true;
			}
			if (GUI.Button (rateRect, "Rate", ButtonSkin.customStyles [47])) {
				Application.OpenURL("market://details?id=com.example.game");
			}
			if (GUI.Button (moreRect, "More", ButtonSkin.customStyles [47])) {
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			if (GUI.Button (exitRect, "Exit", ButtonSkin.customStyles [47])) {
				Application.Quit();
			}
		}

		if (isLevelsSelection) {
			// Changes to styles in ButtonSkin stay on the shared skin object, so the bold font set
			// below also affects later passes and other screens.
			ButtonSkin.customStyles [45].fontSize = (int)(Screen.width * 0.05f);
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [11]);
			ButtonSkin.customStyles [45].fontSize = (int)(Screen.width * 0.05f);
			ButtonSkin.customStyles [45].alignment = TextAnchor.MiddleCenter;
			ButtonSkin.customStyles [45].contentOffset = new Vector2 (0, 0);
			ButtonSkin.customStyles [47].normal.textColor = Color.yellow;
			ButtonSkin.customStyles [47].fontStyle = FontStyle.Bold;

			// The label height is derived from width rather than height, like most sizes here, so
			// its shape stays the same across aspect ratios.
			GUI.Label (new Rect (Screen.width * 0.38f, Screen.height * 0.05f, Screen.width * 0.25f, Screen.width * 0.07f), "Levels", ButtonSkin.customStyles [45]);
			// Level 1 has no PlayerPrefs check and is always playable.
			if(GUI.Button (level1Rect, "1", ButtonSkin.customStyles[47])){
				Application.LoadLevel(1);
			}
			// GUI.Button is the left operand of &&, so the button is drawn on every pass whatever
			// the lock state. Example: if "level2" was never saved, GetInt returns 0, the click is
			// ignored and the lock overlay below covers the button.
			if(GUI.Button (level2Rect, "2", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level2",0) == 1){
				Application.LoadLevel (2);
			}
			
			// The lock image (style 49) is drawn after the button in the same rect, so it appears
			// on top of it. Any value other than 0 hides the overlay, but only exactly 1 lets the
			// button load the scene.
			if(PlayerPrefs.GetInt ("level2",0) == 0){
				GUI.Label (level2Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level3Rect, "3", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level3",0) == 1){
				Application.LoadLevel (3);
			}
			
			if(PlayerPrefs.GetInt ("level3",0) == 0){
				GUI.Label (level3Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level4Rect, "4", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level4",0) == 1){
				Application.LoadLevel (4);
			}
			
			if(PlayerPrefs.GetInt ("level4",0) == 0){
				GUI.Label (level4Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level5Rect, "5", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level5",0) == 1){
				Application.LoadLevel (5);
			}
			
			if(PlayerPrefs.GetInt ("level5",0) == 0){
				GUI.Label (level5Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level6Rect, "6", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level6",0) == 1){
				Application.LoadLevel (6);
			}
			
			if(PlayerPrefs.GetInt ("level6",0) == 0){
				GUI.Label (level6Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level7Rect, "7", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level7",0) == 1){
				Application.LoadLevel (7);
			}
			
			if(PlayerPrefs.GetInt ("level7",0) == 0){
				GUI.Label (level7Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level8Rect, "8", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level8",0) == 1){
				Application.LoadLevel (8);
			}
			
			if(PlayerPrefs.GetInt ("level8",0) == 0){
				GUI.Label (level8Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			
			if(GUI.Button (level9Rect, "9", ButtonSkin.customStyles[47]) && PlayerPrefs.GetInt("level9",0) == 1){
				Application.LoadLevel (9);
			}
			
			if(PlayerPrefs.GetInt ("level9",0) == 0){
				GUI.Label (level9Rect, string.Empty, ButtonSkin.customStyles [49]);
			}
			if(GUI.Button (level10Rect, "10", ButtonSkin.customStyles[47])){
			}
			
			if(PlayerPrefs.GetInt ("level10",0) == 0){
				GUI.Label (level10Rect, string.Empty, ButtonSkin.customStyles [49]);
			}

            if (GUI.Button(level11Rect, "11", ButtonSkin.customStyles[47]))
            {
            }

            if (PlayerPrefs.GetInt("level11", 0) == 0)
            {
                GUI.Label(level11Rect, string.Empty, ButtonSkin.customStyles[49]);
            }

            if (GUI.Button(level12Rect, "12", ButtonSkin.customStyles[47]))
            {
            }

            if (PlayerPrefs.GetInt("level12", 0) == 0)
            {
                GUI.Label(level12Rect, string.Empty, ButtonSkin.customStyles[49]);
            }
			
			// Set after the grid is drawn so that only the Back button uses the smaller size. The
			// first line of OnGUI restores it on the next pass.
			ButtonSkin.customStyles [47].fontSize = (int)(Screen.width * 0.03f);
			
			// Back returns straight to the main menu.
			if (GUI.Button (backRect, "Back", ButtonSkin.customStyles [47])) {
				isLevelsSelection = false;
				isMainMenu = true;
			}
		}
		// The weapon screen passes control to the gun screen, and the gun screen passes it to mode
		// selection, each through a single full-card button.
		if (isWeaponSelection == true) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [40]);
			
			GUI.Label (new Rect (Screen.width * 0.6f, Screen.width * 0.02f, Screen.width * 0.36f, Screen.width * 0.07f), string.Empty, ButtonSkin.customStyles [44]);
			
			// Concatenating with string.Empty turns the int into its decimal text. If "earnings"
			// was never stored, the label shows 0.
			GUI.Label (new Rect (Screen.width * 0.85f, Screen.width * 0.03f, Screen.width * 0.36f, Screen.width * 0.07f), string.Empty + PlayerPrefs.GetInt ("earnings",0) , fontStyle);
			
			if (GUI.Button (WeaponRect, string.Empty, ButtonSkin.customStyles [41])) {
				isGunSelection = true;
				isWeaponSelection = false;
			}
		}
		if (isGunSelection == true) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [42]);
			
			GUI.Label (new Rect (Screen.width * 0.6f, Screen.width * 0.02f, Screen.width * 0.36f, Screen.width * 0.07f), string.Empty, ButtonSkin.customStyles [44]);
			
			GUI.Label (new Rect (Screen.width * 0.85f, Screen.width * 0.03f, Screen.width * 0.36f, Screen.width * 0.07f), string.Empty + PlayerPrefs.GetInt ("earnings",0) , fontStyle);
			
			if (GUI.Button (GunRect, string.Empty, ButtonSkin.customStyles [43])) {
				isModeSelection = true;
				isGunSelection = false;
			}
		}

		// Choosing a mode clears isModeSelection, so on the next pass only that mode's screen is
		// drawn.
		if (isModeSelection) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [22]);
			if (GUI.Button (GroundModeRect, string.Empty, ButtonSkin.customStyles [23])) {
				isGroundMode = true;
				isModeSelection = false;
			}
			if (GUI.Button (VehicleModeRect, string.Empty, ButtonSkin.customStyles [24])) {
				isVehicleMode = true;
				isModeSelection = false;
			}
			if (GUI.Button (HeliModeRect, string.Empty, ButtonSkin.customStyles [25])) {
				isHeliMode = true;
				isModeSelection = false;
			}
		}
		if (isGroundMode) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [19]);
			
			// The two pageNo checks run in sequence, and their order matters. On page 1 the first
			// check leaves the mode and the second then finds pageNo still 1. On page 2 only the
			// second check matches and moves back to page 1. If the checks were swapped, Back on
			// page 2 would set pageNo to 1 and then immediately leave the mode as well.
			if (GUI.Button (backStyleRect, string.Empty, ButtonSkin.customStyles [16])) {
				if(pageNo == 1){
				isModeSelection = true;
				isGroundMode = false;
				}
				if(pageNo == 2){
					pageNo = 1;
				}
			}
			// Next only moves from page 1 to page 2. On page 2 it has no effect.
			if (GUI.Button (nextStyleRect, string.Empty, ButtonSkin.customStyles [17])) {
				if(pageNo == 1){
					pageNo  =2;
				}
			}
			// The ground cards load scenes 1 to 3 by build index, so the scene order in the build
			// settings must match.
			if(pageNo == 1){
				if (GUI.Button (FirstLevelRect, string.Empty, ButtonSkin.customStyles [26])) {
					Application.LoadLevel(1);
				}
				if (GUI.Button (SecondLevelRect, string.Empty, ButtonSkin.customStyles [27])) {
					Application.LoadLevel(2);
				}
				if (GUI.Button (ThirdLevelRect, string.Empty, ButtonSkin.customStyles [28])) {
					Application.LoadLevel(3);
				}				
			}
			// On page 2 the buttons are drawn first, and then the style 1 labels are laid over the
			// same three rects, so the overlay appears above the card art.
			if(pageNo == 2){
				if(GUI.Button (FirstLevelRect, string.Empty, ButtonSkin.customStyles[29])){
				}
				if(GUI.Button (SecondLevelRect, string.Empty, ButtonSkin.customStyles[28])){
				}
				if(GUI.Button (ThirdLevelRect, string.Empty, ButtonSkin.customStyles[26])){
				}
				
				GUI.Label(FirstLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(SecondLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(ThirdLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
			}
		}
		// Follows the same structure as the ground screen, but uses styles 20 and 30 to33, and its
		// cards load build indices 4 to 6.
		if (isVehicleMode) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [20]);
			
			if (GUI.Button (backStyleRect, string.Empty, ButtonSkin.customStyles [16])) {
				if(pageNo == 1){
					isModeSelection = true;
					isVehicleMode = false;
				}
				if(pageNo == 2){
					pageNo = 1;
				}
			}
			if (GUI.Button (nextStyleRect, string.Empty, ButtonSkin.customStyles [17])) {
				if(pageNo == 1){
					pageNo  =2;
				}
			}
			if(pageNo == 1){
				if (GUI.Button (FirstLevelRect, string.Empty, ButtonSkin.customStyles [30])) {
					Application.LoadLevel(4);
				}
				if (GUI.Button (SecondLevelRect, string.Empty, ButtonSkin.customStyles [31])) {
					Application.LoadLevel(5);
				}
				if (GUI.Button (ThirdLevelRect, string.Empty, ButtonSkin.customStyles [32])) {
					Application.LoadLevel(6);
				}				
			}
			if(pageNo == 2){
				if(GUI.Button (FirstLevelRect, string.Empty, ButtonSkin.customStyles[33])){
				}
				if(GUI.Button (SecondLevelRect, string.Empty, ButtonSkin.customStyles[32])){
				}
				if(GUI.Button (ThirdLevelRect, string.Empty, ButtonSkin.customStyles[30])){
				}
				GUI.Label(FirstLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(SecondLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(ThirdLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
			}
			
		}
		// Follows the same structure as the ground screen, but uses styles 21 and 34 to 37, and
		// its cards load build indices 7 to 9.
		if (isHeliMode) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, ButtonSkin.customStyles [21]);
			
			if (GUI.Button (backStyleRect, string.Empty, ButtonSkin.customStyles [16])) {
				if(pageNo == 1){
					isModeSelection = true;
					isHeliMode = false;
				}
				if(pageNo == 2){
					pageNo = 1;
				}
			}
			if (GUI.Button (nextStyleRect, string.Empty, ButtonSkin.customStyles [17])) {
				if(pageNo == 1){
					pageNo  =2;
				}
			}
			if(pageNo == 1){
				if (GUI.Button (FirstLevelRect, string.Empty, ButtonSkin.customStyles [34])) {
					print("ISHeliMOde");
					Application.LoadLevel(7);
				}
				if (GUI.Button (SecondLevelRect, string.Empty, ButtonSkin.customStyles [35])) {
					Application.LoadLevel(8);
				}
				if (GUI.Button (ThirdLevelRect, string.Empty, ButtonSkin.customStyles [36])) {
					Application.LoadLevel(9);
				}				
			}
			if(pageNo == 2){
				if(GUI.Button (FirstLevelRect , string.Empty , ButtonSkin.customStyles[37])){
				}
				if(GUI.Button (SecondLevelRect, string.Empty , ButtonSkin.customStyles[36])){
				}
				if(GUI.Button (ThirdLevelRect , string.Empty , ButtonSkin.customStyles[34])){
				}
				
				GUI.Label(FirstLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(SecondLevelRect , string.Empty , ButtonSkin.customStyles[1]);
				GUI.Label(ThirdLevelRect  , string.Empty , ButtonSkin.customStyles[1]);
				
				
				
			}
			
		}
	}
	
	
	/// <summary>
	/// X positions scale with screen width and Y positions with screen height. Widths and heights
	/// both scale with width, so each button keeps its shape on any aspect ratio. The pressed
	/// variant is usually shifted 1% left and up, and is 1% larger. For a 1920x1080 screen, Play's
	/// normal rect is (134.4, 680.4, 307.2, 307.2) and its pressed rect is (115.2, 669.6, 326.4,
	/// 326.4).
	/// </summary>
	void ButtonSizeSetting()
	{
		playRectNormal = new Rect (Screen.width * 0.07f, Screen.height * 0.63f, Screen.width * 0.16f, Screen.width * 0.16f);
		playRectHover = new Rect (Screen.width * 0.06f, Screen.height * 0.62f, Screen.width * 0.17f, Screen.width * 0.17f);
		
		rateRectNormal = new Rect (Screen.width * 0.82f, Screen.height * 0.11f, Screen.width * 0.14f, Screen.width * 0.14f);
		rateRectHover = new Rect (Screen.width * 0.81f, Screen.height * 0.10f, Screen.width * 0.15f, Screen.width * 0.15f);
		
		
		moreRectNormal = new Rect (Screen.width * 0.82f, Screen.height * 0.37f, Screen.width * 0.14f, Screen.width * 0.14f);
		moreRectHover = new Rect (Screen.width * 0.81f, Screen.height * 0.36f, Screen.width * 0.15f, Screen.width * 0.15f);
		
		exitRectNormal = new Rect (Screen.width * 0.82f, Screen.height * 0.63f, Screen.width * 0.14f, Screen.width * 0.14f);
		exitRectHover = new Rect (Screen.width * 0.81f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.width * 0.15f);
		
		backRectNormal = new Rect (Screen.width * 0.02f, Screen.height * 0.8f, Screen.width * 0.12f, Screen.width * 0.06f);
		backRectHover = new Rect (Screen.width * 0.01f, Screen.height * 0.79f, Screen.width * 0.11f, Screen.width * 0.07f);
		
		nextRectNormal = new Rect (Screen.width * 0.88f, Screen.height * 0.25f, Screen.width * 0.08f, Screen.width * 0.09f);
		nextRectHover = new Rect (Screen.width * 0.87f, Screen.height * 0.24f, Screen.width * 0.09f, Screen.width * 0.1f);
		
		// These Back/Next rects are shared by all three mode screens.
		backStyleRectNormal = new Rect (Screen.width * 0.04f, Screen.height * 0.78f, Screen.width * 0.17f, Screen.width * 0.13f);
		backStyleRectHover = new Rect (Screen.width * 0.03f, Screen.height * 0.77f, Screen.width * 0.18f, Screen.width * 0.14f);
		
		nextStyleRectNormal = new Rect (Screen.width * 0.8f, Screen.height * 0.78f, Screen.width * 0.17f, Screen.width * 0.13f);
		nextStyleRectHover = new Rect (Screen.width * 0.79f, Screen.height * 0.77f, Screen.width * 0.18f, Screen.width * 0.14f);
		
		GroundModeNormal = new Rect (Screen.width * 0.05f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.width * 0.3f);
		GroundModeHover = new Rect (Screen.width * 0.04f, Screen.height * 0.19f, Screen.width * 0.31f, Screen.width * 0.31f);
		
		VehicleModeNormal = new Rect (Screen.width * 0.35f, Screen.height * 0.45f, Screen.width * 0.3f, Screen.width * 0.3f);
		VehicleModeHover = new Rect (Screen.width * 0.34f, Screen.height * 0.44f, Screen.width * 0.31f, Screen.width * 0.31f);
		
		HeliModeNormal = new Rect (Screen.width * 0.65f, Screen.height * 0.2f, Screen.width * 0.3f, Screen.width * 0.3f);
		HeliModeHover = new Rect (Screen.width * 0.64f, Screen.height * 0.19f, Screen.width * 0.31f, Screen.width * 0.31f);
		
		FirstLevelNormal = new Rect (Screen.width * 0.08f, Screen.height * 0.2f, Screen.width * 0.35f, Screen.width * 0.22f);
		FirstLevelHover = new Rect (Screen.width * 0.07f, Screen.height * 0.19f, Screen.width * 0.36f, Screen.width * 0.23f);
		
		SecondLevelNormal = new Rect (Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.35f, Screen.width * 0.22f);
		SecondLevelHover = new Rect (Screen.width * 0.59f, Screen.height * 0.19f, Screen.width * 0.36f, Screen.width * 0.23f);
		
		ThirdLevelNormal = new Rect (Screen.width * 0.3f, Screen.height * 0.6f, Screen.width * 0.35f, Screen.width * 0.22f);
		ThirdLevelHover = new Rect (Screen.width * 0.29f, Screen.height * 0.59f, Screen.width * 0.36f, Screen.width * 0.23f);
		
		WeaponNormal = new Rect (Screen.width * 0.04f, Screen.height * 0.355f, Screen.width * 0.30f, Screen.width * 0.255f);
		WeaponHover = new Rect (Screen.width * 0.03f, Screen.height * 0.345f, Screen.width * 0.31f, Screen.width * 0.265f);
		
		GunNormal = new Rect (Screen.width * 0.03f, Screen.height * 0.36f, Screen.width * 0.23f, Screen.width * 0.25f);
		GunHover = new Rect (Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.24f, Screen.width * 0.26f);

		// The grid columns sit at 17%, 37%, 57% and 77% of the width, and the rows at 20%, 40% and
		// 60% of the height. Each cell is 10% of the width square.
		level1RectNormal = new Rect (Screen.width * 0.17f, Screen.height * 0.20f, Screen.width * 0.1f, Screen.width * 0.1f);
		level1RectHover = new Rect (Screen.width * 0.16f, Screen.height * 0.19f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level2RectNormal = new Rect (Screen.width * 0.37f, Screen.height * 0.20f, Screen.width * 0.1f, Screen.width * 0.1f);
		level2RectHover = new Rect (Screen.width * 0.36f, Screen.height * 0.19f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level3RectNormal = new Rect (Screen.width * 0.57f, Screen.height * 0.20f, Screen.width * 0.1f, Screen.width * 0.1f);
		level3RectHover = new Rect (Screen.width * 0.56f, Screen.height * 0.19f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level4RectNormal = new Rect (Screen.width * 0.77f, Screen.height * 0.20f, Screen.width * 0.1f, Screen.width * 0.1f);
		level4RectHover = new Rect (Screen.width * 0.76f, Screen.height * 0.19f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level5RectNormal = new Rect (Screen.width * 0.17f, Screen.height * 0.40f, Screen.width * 0.1f, Screen.width * 0.1f);
		level5RectHover = new Rect (Screen.width * 0.16f, Screen.height * 0.39f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level6RectNormal = new Rect (Screen.width * 0.37f, Screen.height * 0.40f, Screen.width * 0.1f, Screen.width * 0.1f);
		level6RectHover = new Rect (Screen.width * 0.36f, Screen.height * 0.39f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level7RectNormal = new Rect (Screen.width * 0.57f, Screen.height * 0.40f, Screen.width * 0.1f, Screen.width * 0.1f);
		level7RectHover = new Rect (Screen.width * 0.56f, Screen.height * 0.39f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level8RectNormal = new Rect (Screen.width * 0.77f, Screen.height * 0.40f, Screen.width * 0.1f, Screen.width * 0.1f);
		level8RectHover = new Rect (Screen.width * 0.76f, Screen.height * 0.39f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level9RectNormal = new Rect (Screen.width * 0.17f, Screen.height * 0.60f, Screen.width * 0.1f, Screen.width * 0.1f);
		level9RectHover = new Rect (Screen.width * 0.16f, Screen.height * 0.59f, Screen.width * 0.11f, Screen.width * 0.11f);
		
		level10RectNormal = new Rect (Screen.width * 0.37f, Screen.height * 0.60f, Screen.width * 0.1f, Screen.width * 0.1f);
		level10RectHover = new Rect (Screen.width * 0.36f, Screen.height * 0.59f, Screen.width * 0.11f, Screen.width * 0.11f);

        level11RectNormal = new Rect(Screen.width * 0.57f, Screen.height * 0.60f, Screen.width * 0.1f, Screen.width * 0.1f);
        level11RectHover = new Rect(Screen.width * 0.56f, Screen.height * 0.59f, Screen.width * 0.11f, Screen.width * 0.11f);

        level12RectNormal = new Rect(Screen.width * 0.77f, Screen.height * 0.60f, Screen.width * 0.1f, Screen.width * 0.1f);
        level12RectHover = new Rect(Screen.width * 0.76f, Screen.height * 0.59f, Screen.width * 0.11f, Screen.width * 0.11f);

	}
	/// <summary>
	/// Swaps each button to its pressed rect only while the left button is held and the pointer is
	/// inside the rect used on the previous pass. Otherwise the normal rect is restored.
	/// </summary>
	void HoverControl(){
		// Input.mousePosition has its origin at the bottom left, while GUI rects start at the top
		// left, so y is flipped. Example: on a 1080-pixel-high screen, a mouse y of 100 becomes
		// GUI y 980.
		Vector2 mouseDynamic = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y); 
		// Buttons are tested even when their screen is hidden, so a rect can grow under the
		// pointer without being drawn. This has no visible effect.
		if (playRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			playRect = playRectHover;
		} else {
			playRect = playRectNormal;
		}
		if (rateRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			rateRect = rateRectHover;
		} else {
			rateRect = rateRectNormal;
		}
		if (moreRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			moreRect = moreRectHover;
		} else {
			moreRect = moreRectNormal;
		}
		
		if (exitRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			exitRect = exitRectHover;
		} else {
			exitRect = exitRectNormal;
		}
		if (backRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			backRect = backRectHover;
		} else {
			backRect = backRectNormal;
		}
		
		if (nextRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			nextRect = nextRectHover;
		} else {
			nextRect = nextRectNormal;
		}

		if(nextStyleRect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			nextStyleRect = nextStyleRectHover;
		}
		else{
			nextStyleRect = nextStyleRectNormal;
		}
		if(backStyleRect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			backStyleRect = backStyleRectHover;
		}
		else{
			backStyleRect = backStyleRectNormal;
		}
		if (WeaponRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			WeaponRect = WeaponHover;
		} else {
			WeaponRect = WeaponNormal;
		}
		if (GunRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			GunRect = GunHover;
		} else {
			GunRect = GunNormal;
		}
		if (GroundModeRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			GroundModeRect = GroundModeHover;
		} else {
			GroundModeRect = GroundModeNormal;
		}
		if (VehicleModeRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			VehicleModeRect = VehicleModeHover;
		} else {
			VehicleModeRect = VehicleModeNormal;
		}
		if (HeliModeRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			HeliModeRect = HeliModeHover;
		} else {
			HeliModeRect = HeliModeNormal;
		}
		if (FirstLevelRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			FirstLevelRect = FirstLevelHover;
		} else {
			FirstLevelRect = FirstLevelNormal;
		}
		if (SecondLevelRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			SecondLevelRect = SecondLevelHover;
		} else {
			SecondLevelRect = SecondLevelNormal;
		}
		if (ThirdLevelRect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			ThirdLevelRect = ThirdLevelHover;
		} else {
			ThirdLevelRect = ThirdLevelNormal;
		}
		if (level1Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)) {
			level1Rect = level1RectHover;
		} else {
			level1Rect = level1RectNormal;
		}
		if(level2Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level2Rect = level2RectHover;
		}else{
			level2Rect = level2RectNormal;
		}
		if(level3Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level3Rect = level3RectHover;
		}else{
			level3Rect = level3RectNormal;
		}
		if(level4Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level4Rect = level4RectHover;
		}else{
			level4Rect = level4RectNormal;
		}
		if(level5Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level5Rect = level5RectHover;
		}else{
			level5Rect = level5RectNormal;
		}
		if(level6Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level6Rect = level6RectHover;
		}else{
			level6Rect = level6RectNormal;
		}
		if(level7Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level7Rect = level7RectHover;
		}else{
			level7Rect = level7RectNormal;
		}
		if(level8Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level8Rect = level8RectHover;
		}else{
			level8Rect = level8RectNormal;
		}
		if(level9Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level9Rect = level9RectHover;
		}else{
			level9Rect = level9RectNormal;
		}
		if(level10Rect.Contains (mouseDynamic) && Input.GetMouseButton (0)){
			level10Rect = level10RectHover;
		}else{
			level10Rect = level10RectNormal;
		}

        if (level11Rect.Contains(mouseDynamic) && Input.GetMouseButton(0)){
            level11Rect = level11RectHover;
        }else{
            level11Rect = level11RectNormal;
        }

        if (level12Rect.Contains(mouseDynamic) && Input.GetMouseButton(0)){
            level12Rect = level12RectHover;
        }else{
            level12Rect = level12RectNormal;
        }
	}
	/// <summary>
	/// Uses the Handheld API to show the large native spinner while Update sees a scene load in
	/// progress.
	/// </summary>
	void Loading()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
}
