/*
 * Draws the in-game HUD and three modal dialogs (pause, mission complete, mission failed) with
 * Unity's immediate-mode GUI, and shows an interstitial ad when a dialog first appears. Start
 * finds the camera's FPSController and the ScoreController, computes every button rectangle once
 * from the screen size, and starts loading the ad. Update counts play time after the "FirstFire"
 * preference is 1, keeps audio paused while a dialog is open or sound is off, and toggles pause on
 * Escape. OnGUI draws the kill counter and pause button during play, then at most one dialog. Each
 * dialog sets Time.timeScale to 0 while drawn, and its buttons set it back to 1 before resuming or
 * loading a scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GUIController : MonoBehaviour {

	/// <summary>
	/// Only custom styles 0, 4 and 45 are used. Style 45 serves both dialog titles and buttons, so
	/// each dialog method sets its size and colour again before each use.
	/// </summary>
	public GUISkin ButtonSkin;
	/// <summary>
	/// Shared by the kill counter and the stats labels. OnGUI sets it to yellow every frame, and
	/// LevelComplete changes its size.
	/// </summary>
	public GUIStyle fontStyle;
	

	private GameObject fpsControllerGO;
	private FPSController fpsController;
	
	/// <summary>
	/// Only the pause flag is set to true in this class. Complete and fail are only cleared here,
	/// so their true values come from outside.
	/// </summary>
	public bool isPause;
	public bool isLevelComplete;
	public bool isLevelFail;

	private Rect pauseDialogue;
	private Rect missionCompDialogue;
	private Rect missionFailDialogue;

	/// <summary>
	/// Each button has a current rect that HoverControl sets every frame to either its Normal or
	/// Hover copy. The Hover copy is 0.01 of the screen width bigger and shifted up-left, so a held
	/// button grows while its right edge stays put, e.g. pause 0.89w + 0.1w = 0.88w + 0.11w =
	/// 0.99w.
	/// </summary>
	private Rect PauseRect;
	private Rect PauseRectNormal;
	private Rect PauseRectHover;

	private Rect CameraRect;
	private Rect CameraRectNormal;
	private Rect CameraRectHover;

	private Rect MainRect;
	private Rect MainRectNormal;
	private Rect MainRectHover;
	private Rect ResumeRect;
	private Rect ResumeRectNormal;
	private Rect ResumeRectHover;
	private Rect ReplayRect;
	private Rect ReplayRectNormal;
	private Rect ReplayRectHover;

	private Rect replayRectMC;
	private Rect replayRectMCNormal;
	private Rect replayRectMCHover;
	private Rect mainRectMC;
	private Rect mainRectMCNormal;
	private Rect mainRectMCHover;
	private Rect nextRectMC;
	private Rect nextRectMCNormal;
	private Rect nextRectMCHover;

	private Rect MainRectGO;
	private Rect MainRectNormalGO;
	private Rect MainRectHoverGO;
	private Rect ReplayRectGO;
	private Rect ReplayRectNormalGO;
	private Rect ReplayRectHoverGO;
	
	//appraisals
	public float accuracy;
	private float ButtonWidth = Screen.width / 10;
	private float ButtonHeight = Screen.width / 10;
	/// <summary>
	/// Seconds of scaled time since the first shot. Since dialogs set timeScale to 0, the count
	/// also stops while they are shown.
	/// </summary>
	private float timeTaken;
	private ScoreController scoreController;

	//ads
	private InterstitialAd interstitial;
	/// <summary>
	/// Each flag is one per dialog, so the ad is tried only once per time that dialog opens, not on
	/// every OnGUI call.
	/// </summary>
	private bool isPauseAds = true;
	private bool isLevelCompleteAds = true;
	private bool isLevelFailAds = true;

	private void Start(){
		isPauseAds = true;
		isLevelCompleteAds = true;
		isLevelFailAds = true;
		AudioListener.pause = false;
		fpsControllerGO = GameObject.Find("FPSController");
		// Camera.main must carry an FPSController and an object named "ScoreController" must
		// exist, or the later reads in OnGUI and LevelComplete throw.
		fpsController = Camera.main.GetComponent<FPSController>();
		scoreController = GameObject.Find("ScoreController").GetComponent<ScoreController>();
		
		fontStyle.normal.textColor = Color.black;
		fontStyle.fontSize = 20;
		timeTaken = 0;
		// The rects are computed once here, so they keep the screen size at Start.
		ButtonSizeSetting();
		RequestInterstitial();
	}

	/// <summary>
	/// The load is asynchronous, so loadDisplayAd checks IsLoaded and skips the ad if it is not
	/// ready. Only one ad is requested per scene load.
	/// </summary>
	private void RequestInterstitial(){
		string adUnitID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		interstitial = new InterstitialAd(adUnitID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	// The scene's interstitial is released when the scene goes, as each load requests a new one.
	private void OnDestroy(){
		interstitial.Destroy();
	}

	private void Update(){
		// Time counts only after the first shot and while no dialog or scene load is active.
		if(PlayerPrefs.GetInt("FirstFire",0) == 1 && !isPause && !isLevelFail && !isLevelComplete && !Application.isLoadingLevel){
			timeTaken += Time.deltaTime;
		}

		// For stored sound values 1 and 0, exactly one of these two blocks runs. Audio is paused
		// when sound is off or any dialog flag is set.
		if(PlayerPrefs.GetInt("sound",1) == 1 && !isPause && !isLevelComplete && !isLevelFail){
			AudioListener.pause = false;
		}

		if(PlayerPrefs.GetInt("sound",1) == 0 || isPause || isLevelComplete || isLevelFail){
			AudioListener.pause = true;
		}

		//pause
		if(Input.GetKeyDown(KeyCode.Escape)){
			// When Escape unpauses, timeScale is restored here because GamePause, which zeroes it,
			// stops being called.
			isPause =! isPause;
			if(!isPause){
				Time.timeScale = 1.0f;
			}
		}

		// This overrides the audio state set above for this frame and starts the handheld spinner
		// on every frame of the load.
		if(Application.isLoadingLevel){
			Loading();
			AudioListener.pause = true;
		}

	}

	private void OnGUI(){
		// This must run before any button is drawn so this frame's Normal or Hover rects are used.
		HoverControl();
		fontStyle.normal.textColor = Color.yellow;
		if(!isLevelComplete && !isLevelFail && !isPause && !Application.isLoadingLevel){
		// Reads the static kill count and the level's enemy total, e.g. "Killed:3/10".
		int currentKill = EnemyHealthController.totalEnemiesKilled;
		int totalKill = fpsController.totalEnemies;
		GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.01f, Screen.width * 0.2f, Screen.height * 0.2f),
		          "Killed:" + currentKill + "/" + totalKill,fontStyle);
		}

		if(!isLevelComplete && !isLevelFail && !isPause && !Application.isLoadingLevel){
			if(GUI.Button(PauseRect,"",ButtonSkin.customStyles[4])){
				isPause =! isPause;
				if(!isPause){
					Time.timeScale = 1.0f;
					AudioListener.pause = false;
				}else{
					AudioListener.pause = true;
				}
			}
		}


		// Because this is an else-if chain, only one dialog is drawn, and pause takes precedence
		// over complete and fail.
		if(isPause){
			GamePause();
		}else if(isLevelComplete){
			LevelComplete();
		}else if(isLevelFail){
			LevelFail();
		}

	}

	private void ButtonSizeSetting(){
		// Sizes are fractions of the screen, and dialog heights use the width. On 1280x720 the
		// pause dialog is x 256, y 36, w 768, h 665.6.
		pauseDialogue = new Rect(Screen.width * 0.2f, Screen.height * 0.05f,
		                         Screen.width * 0.6f , Screen.width * 0.52f);
		missionCompDialogue = new Rect(Screen.width * 0.05f, Screen.width * 0.05f,
		                               Screen.width * 0.85f , Screen.width * 0.45f);
		missionFailDialogue = new Rect(Screen.width * 0.2f, Screen.height * 0.05f,
		                               Screen.width * 0.6f , Screen.width * 0.52f);

		PauseRectNormal = new Rect(Screen.width*0.89f, Screen.height*0.02f, Screen.width*0.1f , Screen.width*0.1f );
		PauseRectHover = new Rect(Screen.width*0.88f, Screen.height*0.01f, Screen.width*0.11f , Screen.width*0.11f );

		CameraRectNormal = new Rect(Screen.width*0.05f, Screen.height*0.50f, Screen.width*0.2f , Screen.height*0.14f );
		CameraRectHover = new Rect(Screen.width*0.40f, Screen.height*0.32f, Screen.width*0.2f , Screen.height*0.14f );

		ResumeRectNormal = new Rect(Screen.width*0.29f, Screen.height*0.41f, Screen.width*0.14f , Screen.width*0.1f );
		ResumeRectHover = new Rect(Screen.width*0.28f, Screen.height*0.40f, Screen.width*0.15f , Screen.width*0.11f );
		ReplayRectNormal = new Rect(Screen.width*0.60f, Screen.height*0.41f, Screen.width*0.14f , Screen.width*0.1f );
		ReplayRectHover = new Rect(Screen.width*0.59f, Screen.height*0.40f, Screen.width*0.15f , Screen.width*0.11f );

		MainRectNormal = new Rect(Screen.width*0.445f, Screen.height*0.60f, Screen.width*0.14f , Screen.width*0.1f );
		MainRectHover = new Rect(Screen.width*0.435f, Screen.height*0.59f, Screen.width*0.15f , Screen.width*0.11f );


		replayRectMCNormal = new Rect(Screen.width*0.26f, Screen.height*0.77f, Screen.width*0.14f , Screen.width*0.1f );
		replayRectMCHover = new Rect(Screen.width*0.25f, Screen.height*0.76f, Screen.width*0.15f , Screen.width*0.11f );

		mainRectMCNormal = new Rect(Screen.width*0.42f, Screen.height*0.77f, Screen.width*0.14f , Screen.width*0.1f );
		mainRectMCHover = new Rect(Screen.width*0.41f, Screen.height*0.76f, Screen.width*0.15f , Screen.width*0.11f );

		nextRectMCNormal = new Rect(Screen.width*0.58f, Screen.height*0.77f, Screen.width*0.14f , Screen.width*0.1f );
		nextRectMCHover = new Rect(Screen.width*0.57f, Screen.height*0.76f, Screen.width*0.15f , Screen.width*0.11f );

		ReplayRectNormalGO = new Rect(Screen.width*0.33f, Screen.height*0.48f, Screen.width*0.14f , Screen.width*0.14f );
		ReplayRectHoverGO = new Rect(Screen.width*0.32f, Screen.height*0.47f, Screen.width*0.15f , Screen.width*0.15f );
		
		MainRectNormalGO = new Rect(Screen.width*0.53f, Screen.height*0.48f, Screen.width*0.14f , Screen.width*0.14f );
		MainRectHoverGO = new Rect(Screen.width*0.52f, Screen.height*0.47f, Screen.width*0.15f , Screen.width*0.15f );
	}

	private void HoverControl(){
		// Input.mousePosition has its origin at bottom-left and GUI at top-left, so y is flipped:
		// with height 720, mouse y 700 becomes GUI y 20.
		Vector2 MousePosition = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
		// The test uses last frame's rect. Rects start as an empty Rect, so on the first call
		// every button gets its Normal copy. The Hover copy applies only while mouse button 0 is
		// held over it.
		if (PauseRect.Contains(MousePosition) && Input.GetMouseButton(0)){
			PauseRect = PauseRectHover;
		}else{
			PauseRect = PauseRectNormal;
		}

		if(CameraRect.Contains(MousePosition) && Input.GetMouseButton(0)){
			CameraRect = CameraRectHover;
		}else{
			CameraRect = CameraRectNormal;
		}

		if (MainRect.Contains(MousePosition) && Input.GetMouseButton(0)){
			MainRect = MainRectHover;
		}else{
			MainRect = MainRectNormal;
		}

		if(ResumeRect.Contains(MousePosition) && Input.GetMouseButton(0)){
			ResumeRect = ResumeRectHover;
		}else{
			ResumeRect = ResumeRectNormal;
	   }

		if(ReplayRect.Contains(MousePosition) && Input.GetMouseButton(0)){
			ReplayRect = ReplayRectHover;
		}else{
			ReplayRect = ReplayRectNormal;
		}

		if(replayRectMC.Contains(MousePosition) && Input.GetMouseButton(0)){
			replayRectMC = replayRectMCHover;
		}else{
			replayRectMC = replayRectMCNormal;
		}

		if(mainRectMC.Contains(MousePosition) && Input.GetMouseButton(0)){
			mainRectMC = mainRectMCHover;
		}else{
			mainRectMC = mainRectMCNormal;
		}

		if(nextRectMC.Contains(MousePosition) && Input.GetMouseButton(0)){
			nextRectMC = nextRectMCHover;
		}else{
			nextRectMC = nextRectMCNormal;
		}

		if(MainRectGO.Contains(MousePosition) && Input.GetMouseButton(0)){
			MainRectGO = MainRectHoverGO;
		}else{
			MainRectGO = MainRectNormalGO;
		}

		if(ReplayRectGO.Contains(MousePosition) && Input.GetMouseButton(0)){
			ReplayRectGO = ReplayRectHoverGO;
		}else{
			ReplayRectGO = ReplayRectNormalGO;
		}

	}

	private void Loading(){
		// Uses the Handheld API with the Android spinner style. It is called on each frame while a
		// level loads.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}

	private void loadDisplayAd(){
		// If the ad is not loaded yet, nothing is shown and the caller still clears its one-shot
		// flag.
		if(interstitial.IsLoaded()){
			interstitial.Show();
		}
	}

	
	private void GamePause(){
		if(isPauseAds){
			loadDisplayAd();
			isPauseAds = false;
		}
		// Set on every draw, so time stays frozen for as long as isPause holds.
		Time.timeScale = 0.0f;
		ButtonSkin.customStyles[0].fontSize = (int)(Screen.width * 0.05f);
		ButtonSkin.customStyles[0].alignment = TextAnchor.UpperCenter;
		ButtonSkin.customStyles[0].contentOffset = new Vector2(0, Screen.height*0.05f);
		ButtonSkin.customStyles[0].normal.textColor = Color.black;
		ButtonSkin.customStyles[0].fontStyle = FontStyle.Bold;
		// Style 45 is set large and yellow for the title, then black and smaller for the buttons
		// below. Each GUI call uses the style values as they are at that call.
		ButtonSkin.customStyles[45].normal.textColor = Color.yellow;
		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.1f);
		GUI.Box(pauseDialogue, "Game Paused", ButtonSkin.customStyles[45]);
		ButtonSkin.customStyles[45].normal.textColor = Color.black;
		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.04f);

		if (GUI.Button (MainRect, "Menu",ButtonSkin.customStyles[45])) {
			isPause = false;
			Time.timeScale = 1.0f;
			// Resume and Menu re-arm the pause ad. Replay reloads the scene, and Start re-arms it
			// there.
			isPauseAds = true;
			// Index 0 is the first scene in the build settings.
			Application.LoadLevel(0);
		}
		
		if (GUI.Button(ResumeRect, "Resume",ButtonSkin.customStyles[45])) {
			isPause=false;
			Time.timeScale = 1.0f;
			isPauseAds = true;
		}
		
		if (GUI.Button(ReplayRect, "Replay",ButtonSkin.customStyles[45])) {
			isPause = false;
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevelName);
		}
		
	}
	
	private void LevelComplete(){
		// Only outside the Editor, and only when Random.Range(0,3) returns 0 out of 0 to 2. The
		// roll is made once, on the first OnGUI call, and the flag is cleared either way.
		if(isLevelCompleteAds && !Application.isEditor){
			if(Random.Range(0,3) == 0){
				loadDisplayAd();
			}
			isLevelCompleteAds = false;
		}

		Time.timeScale = 0.0f;
		ButtonSkin.customStyles[0].fontSize = (int)(Screen.width * 0.05f);
		ButtonSkin.customStyles[0].alignment = TextAnchor.UpperCenter;
		ButtonSkin.customStyles[0].contentOffset = new Vector2(0, Screen.height*0.05f);
		ButtonSkin.customStyles[0].normal.textColor = Color.black;
		ButtonSkin.customStyles[0].fontStyle = FontStyle.Bold;

		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.1f);
		ButtonSkin.customStyles[45].normal.textColor = Color.green;
		GUI.Box(missionCompDialogue, "Mission Complete",ButtonSkin.customStyles[45]);

		//accuracy
		float killed = EnemyHealthController.totalEnemiesKilled;
		float fired = fpsController.totalBulletsFired;
		// Both operands are floats, so there is no integer division: 8 kills from 20 shots gives
		// 40.
		accuracy = (killed/fired) * 100;

		string timeFormat;
		float currentScore = scoreController.currentScore;
		float bestScore = scoreController.bestScore;

		// Under a minute is shown as whole seconds, e.g. 45.4 gives "45 secs". Otherwise it is
		// shown as minutes to one decimal, e.g. 150 gives "2.5 mins".
		if(timeTaken < 60){
			//seconds
			timeFormat = timeTaken.ToString ("F0") + " secs";

		}else{
			timeFormat = (timeTaken/60).ToString("F1") + " mins";
		}

		fontStyle.normal.textColor = Color.yellow;
		fontStyle.fontSize = (int)(Screen.width * 0.03f);
		GUI.Label(new Rect(Screen.width * 0.24f, Screen.height * 0.42f, Screen.width*0.3f, Screen.width*0.2f), "Bullets Fired: " + fired ,fontStyle);
		GUI.Label(new Rect(Screen.width * 0.49f, Screen.height * 0.42f, Screen.width*0.3f, Screen.width*0.2f), "Enemies Killed: " + killed ,fontStyle);
		GUI.Label(new Rect(Screen.width * 0.24f, Screen.height * 0.51f, Screen.width*0.3f, Screen.width*0.2f), "Accuray: " + accuracy.ToString("F1") + "%" ,fontStyle);
		GUI.Label(new Rect(Screen.width * 0.49f, Screen.height * 0.51f, Screen.width*0.3f, Screen.width*0.2f), "Time: " + timeFormat ,fontStyle);
		GUI.Label(new Rect(Screen.width * 0.24f, Screen.height * 0.60f, Screen.width*0.3f, Screen.width*0.2f), "Score: " + currentScore ,fontStyle);
		GUI.Label(new Rect(Screen.width * 0.49f, Screen.height * 0.60f, Screen.width*0.3f, Screen.width*0.2f), "Best: " + bestScore ,fontStyle);

		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.05f);
		ButtonSkin.customStyles[45].normal.textColor = Color.black;
		if(GUI.Button (replayRectMC, "Replay",ButtonSkin.customStyles[45])){
			isLevelComplete = false;
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevel);
		}

		if(GUI.Button (mainRectMC, "Menu",ButtonSkin.customStyles[45])){
			isLevelComplete = false;
			Time.timeScale = 1.0f;
			Application.LoadLevel(0);
		}

		if(GUI.Button (nextRectMC, "Next",ButtonSkin.customStyles[45])){
			isLevelComplete = false;
			Time.timeScale = 1.0f;
			// The next level is the next build index. From index 2, the key "level3" is set to 1.
			int nextLevel = Application.loadedLevel + 1;

			PlayerPrefs.SetInt("level"+nextLevel, 1);

			int earnings = PlayerPrefs.GetInt("earnings",0);
			// The int Range excludes the upper bound, so each advance adds 5 to 11 to the stored
			// earnings.
			earnings += Random.Range(5,12);
			PlayerPrefs.SetInt("earnings",earnings);

			// The prefs are saved before the load so the unlock and earnings are written to
			// storage.
			PlayerPrefs.Save();

			Application.LoadLevel(nextLevel);
		}

	}
	
	private void LevelFail(){
		// Unlike LevelComplete, this ad is tried on the first draw without a random roll or an
		// Editor check.
		if(isLevelFailAds){
			loadDisplayAd();
			isLevelFailAds = false;
		}
		Time.timeScale = 0.0f;

		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.1f);
		ButtonSkin.customStyles[45].normal.textColor = Color.red;
		GUI.Box(missionFailDialogue, "Mission Failed", ButtonSkin.customStyles[45]);
		
		ButtonSkin.customStyles[0].alignment = TextAnchor.UpperCenter;
		ButtonSkin.customStyles[0].contentOffset = new Vector2(0, Screen.height*0.05f);
		ButtonSkin.customStyles[0].normal.textColor = Color.black;
		ButtonSkin.customStyles[0].fontStyle = FontStyle.Bold;
		
		ButtonSkin.customStyles[45].fontSize = (int)(Screen.width * 0.05f);
		ButtonSkin.customStyles[45].normal.textColor = Color.black;
		if (GUI.Button(MainRectGO, "Menu",ButtonSkin.customStyles[45])) {
			isLevelFail = false;
			Time.timeScale = 1.0f;
			Application.LoadLevel(0);
		}
		
		if (GUI.Button(ReplayRectGO, "Replay",ButtonSkin.customStyles[45])) {
			isLevelFail = false;
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevel);
		}
	}

}
