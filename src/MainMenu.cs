/*
 * Runs the main menu with immediate-mode GUI. Start sizes every button from the screen size and
 * normalizes the stored sound and music flags, Update handles Escape and a timer that makes the
 * play button pulse, and OnGUI draws whichever screen the flags select. The flags isQuit,
 * help_window and setting choose the quit dialog, the help screen or the settings panel, and
 * Escape closes them in that order. Clicking play sets loadingbar and starts an asynchronous load
 * of levelName, and OnGUI draws its progress as a bar.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{

	public GUISkin mySkin;
	/// <summary>
	/// isQuit shows the quit dialog, help_window the help screen and setting the settings panel;
	/// loadingbar is set once play is clicked and hides the play button; istry picks which rect the
	/// play button is drawn with.
	/// </summary>
	bool isQuit, help_window, istry, loadingbar, setting;
	public Texture helpScreen, bg_wall, title;


	/// <summary>
	/// Each button has a small rect and a slightly larger one; OnGUI draws with the larger one
	/// while the pointer is inside the small one, so the button grows on hover.
	/// </summary>
	Rect smallplayRect, bigplayRect, smallhelpRect, bighelpRect, smallmoregameRect, bigmoregameRect, smallshareRect, bigshareRect, smallyesRect, bigyesRect, smallnoRect, bignoRect, yesRect, noRect, smallsettingrect, bigsettingrect;

	string levelName = "Level1";

	float myTimer;

	public Texture2D emptyProgressBar; 
	public Texture2D fullProgressBar; 
	public Texture2D loadingtext;

	AsyncOperation async; // Used to store an async load level operation


	Rect smallsoundOnRect, bigsoundOnRect, smallsoundOffRect, bigsoundOffRect, smallmusicOnRect, bigmusicOnRect, smallmusicOffRect, bigmusicOffRect, soundon, musicon, soundoff, musicoff;

	public Texture simplebg, settingbg, quittex;
	public bool showLoadingBg;
	Vector3 temp;
	public GameObject tit;
	AdsManager manager;

	void Start ()
	{
		loadingbar = false;
		setting = false;
		showLoadingBg = false;

		// Positions are fractions of the screen and each height is a fixed ratio of its width, so
		// a button keeps its shape at any resolution: at 1280 wide the play button is 268.8 by
		// 268.8*108/313, about 92.7 pixels.
		smallplayRect = new Rect (Screen.width * 0.7f, Screen.height * 0.7f, Screen.width * 0.21f, Screen.width * 0.21f * 108 / 313);
		// The big rect starts 1% further left and up and is 2% wider, so hovering enlarges the
		// button around nearly the same spot.
		bigplayRect = new Rect (Screen.width * 0.69f, Screen.height * 0.69f, Screen.width * 0.23f, Screen.width * 0.23f * 108 / 313);

		smallhelpRect = new Rect (Screen.width * 0.03f, Screen.height * 0.18f, Screen.width * 0.29f, Screen.width * 0.29f * 97 / 442);
		bighelpRect = new Rect (Screen.width * 0.02f, Screen.height * 0.17f, Screen.width * 0.31f, Screen.width * 0.31f * 97 / 442);


		smallsettingrect = new Rect (Screen.width * 0.03f, Screen.height * 0.32f, Screen.width * 0.29f, Screen.width * 0.29f * 97 / 442);
		bigsettingrect = new Rect (Screen.width * 0.02f, Screen.height * 0.31f, Screen.width * 0.31f, Screen.width * 0.31f * 97 / 442);


		smallmoregameRect = new Rect (Screen.width * 0.03f, Screen.height * 0.46f, Screen.width * 0.29f, Screen.width * 0.29f * 97 / 442);
		bigmoregameRect = new Rect (Screen.width * 0.02f, Screen.height * 0.45f, Screen.width * 0.31f, Screen.width * 0.31f * 97 / 442);


		smallshareRect = new Rect (Screen.width * 0.03f, Screen.height * 0.6f, Screen.width * 0.29f, Screen.width * 0.29f * 97 / 442);		
		bigshareRect = new Rect (Screen.width * 0.02f, Screen.height * 0.59f, Screen.width * 0.31f, Screen.width * 0.31f * 97 / 442);


		smallsoundOnRect = new Rect (Screen.width * 0.33f, Screen.height * 0.54f, Screen.width * 0.07f, Screen.width * 0.07f * 94 / 83);
		smallsoundOffRect = new Rect (Screen.width * 0.33f, Screen.height * 0.54f, Screen.width * 0.07f, Screen.width * 0.07f * 94 / 83);

		smallmusicOnRect = new Rect (Screen.width * 0.75f, Screen.height * 0.54f, Screen.width * 0.07f, Screen.width * 0.07f * 94 / 83);
		smallmusicOffRect = new Rect (Screen.width * 0.75f, Screen.height * 0.54f, Screen.width * 0.07f, Screen.width * 0.07f * 94 / 83);

		smallyesRect = new Rect (Screen.width * 0.10f, Screen.height * 0.55f, Screen.width * 0.22f, Screen.width * 0.22f * 84 / 227);		
		bigyesRect = new Rect (Screen.width * 0.09f, Screen.height * 0.54f, Screen.width * 0.24f, Screen.width * 0.24f * 84 / 227);


		smallnoRect = new Rect (Screen.width * 0.45f, Screen.height * 0.55f, Screen.width * 0.21f, Screen.width * 0.21f * 84 / 227);
		bignoRect = new Rect (Screen.width * 0.44f, Screen.height * 0.54f, Screen.width * 0.23f, Screen.width * 0.23f * 84 / 227);


		// Time must run for the menu's timer, and PluginTest.Awake sets the time scale to 0.
		Time.timeScale = 1f;
		isQuit = false;
		help_window = false;
		istry = false;
		myTimer = 2;
		levelName = "Level1";

		// Any stored value other than "False", including an unset key, is rewritten as "True", so
		// the checks in this class see one of the two strings.
		if (PlayerPrefs.GetString ("SoundOn") == "False") {
			PlayerPrefs.SetString ("SoundOn", "False");
			PlayerPrefs.Save ();
		
		} else {
			PlayerPrefs.SetString ("SoundOn", "True");
			PlayerPrefs.Save ();
		}


		if (PlayerPrefs.GetString ("MusicOn") == "False") {
			PlayerPrefs.SetString ("MusicOn", "False");
			PlayerPrefs.Save ();
		
		} else {
			PlayerPrefs.SetString ("MusicOn", "True");
			PlayerPrefs.Save ();
		}
				
		if (PlayerPrefs.GetString ("MusicOn") == "True") {	

			audio.Play ();
		}

		if (PlayerPrefs.GetString ("MusicOn") == "False") {	

			audio.Stop ();
		}

		manager = AdsManager.SharedObject ();
	
	}

	void Update ()
	{
		// AudioListener.volume scales all audio in the scene, so with music off every other sound
		// is silenced as well. This runs each frame, so a change made in settings takes effect at
		// once.
		if (PlayerPrefs.GetString ("MusicOn") == "True") {

			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetString ("MusicOn") == "False") {
		
			AudioListener.volume = 0f;
		}
		// Escape closes the help screen first, then the settings panel; only when neither is open
		// does it toggle the quit dialog, hiding the banner while the dialog shows.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (help_window) {
				help_window = false;
				manager.ShowBanner ();
			} else if (setting) {
				
				setting = false;
			} else {
				isQuit = !isQuit;

				if (isQuit) {
					manager.HideBanner ();
				} else if (!isQuit) {
					manager.ShowBanner ();
				}
			}
		}

		// Once the timer falls below 1.5, reset1 clears istry and queues reset half a second
		// later, which sets istry again and puts the timer back at 2. The play button thus
		// switches between its fixed big rect and its hover rect, which makes it pulse.
		myTimer -= Time.deltaTime;
		if (myTimer < 1.5f) {
			Invoke ("reset1", 0.0f);		
		
		}

			if (loadingbar) {
				LoadALevel(levelName);
			}
		
	}

	void reset ()
	{
		istry = true;
		myTimer = 2;
	}

	void reset1 ()
	{
		istry = false;
		Invoke ("reset", 0.5f);
	}

	void OnGUI ()
	{
		GUI.skin = mySkin;


		Rect playRect = smallplayRect;
		if (smallplayRect.Contains(Event.current.mousePosition))
		{
			playRect = bigplayRect;
		}
		Rect helpRect = smallhelpRect;
		if (smallhelpRect.Contains(Event.current.mousePosition))
		{
			helpRect = bighelpRect;
		}

		Rect moregameRect = smallmoregameRect;
		if (smallmoregameRect.Contains(Event.current.mousePosition))
		{
			moregameRect = bigmoregameRect;
		}

		Rect shareRect = smallshareRect;
		if (smallshareRect.Contains(Event.current.mousePosition))
		{
			shareRect = bigshareRect;
		}

		Rect settingRect = smallsettingrect;
		if (smallsettingrect.Contains(Event.current.mousePosition))
		{
			settingRect = bigsettingrect;
		}
		yesRect = smallyesRect;
		if (smallyesRect.Contains(Event.current.mousePosition))
		{
			yesRect = bigyesRect;
		}
		noRect = smallnoRect;
		if (smallnoRect.Contains(Event.current.mousePosition))
		{
			noRect = bignoRect;
		}

		soundon = smallsoundOnRect;
		if (smallsoundOnRect.Contains(Event.current.mousePosition))
		{
			soundon = bigsoundOnRect;
		}

		soundoff = smallsoundOffRect;
		if (smallsoundOffRect.Contains(Event.current.mousePosition))
		{
			soundoff = bigsoundOffRect;
		}

		musicon = smallmusicOnRect;
		if (smallmusicOnRect.Contains(Event.current.mousePosition))
		{
			musicon = bigmusicOnRect;
		}

		musicoff = smallmusicOffRect;
		if (smallmusicOffRect.Contains(Event.current.mousePosition))
		{
			musicoff = bigmusicOffRect;
		}

		if(!setting && !isQuit)
			GUI.DrawTexture (new Rect (Screen.width * 0.6f,Screen.height * 0.01f, Screen.width * 0.35f, Screen.width * 0.35f * 222 / 416), title);	


		// async is non-null once a load has started. The filled bar is 25% of the screen width
		// times async.progress, so at 1280 wide and progress 0.5 it is 160 pixels.
		if (async != null)
		{
			GUI.DrawTexture (new Rect (Screen.width-Screen.width*0.65f,Screen.height*0.7f,Screen.width*0.15f,Screen.width*0.15f*65/394), loadingtext);	
			GUI.DrawTexture (new Rect (Screen.width-Screen.width*0.45f,Screen.height*0.7f,Screen.width*0.25f,Screen.width*0.25f*72/853), emptyProgressBar);
			GUI.DrawTexture (new Rect (Screen.width-Screen.width*0.445f,Screen.height*0.705f,Screen.width*0.25f*async.progress,Screen.width*0.24f*51/828), fullProgressBar);
		}

		if (isQuit) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), simplebg);	
			GUI.DrawTexture (new Rect (Screen.width * 0.32f,Screen.height * 0.3f, Screen.width * 0.17f, Screen.width * 0.17f * 84 / 210), quittex);	

			// Buttons draw with the skin's customStyles by index, 0 to 12 across this menu, so the
			// skin must hold its styles in that order.
			if (GUI.Button (yesRect, "", mySkin.customStyles [10])) {
				Application.Quit ();
			}
		
			if (GUI.Button (noRect, "", mySkin.customStyles [11])) {
				isQuit = false;
				manager.ShowBanner ();
			}
		}
		else {
			if (!setting && !showLoadingBg) {
				if (!help_window) {
					// Both branches need loadingbar clear, so the play button vanishes after the
					// first click and cannot start a second load.
					if (istry == true &&  !loadingbar) {
						if (GUI.Button (playRect, "", mySkin.customStyles [0])) {
							setting = false;
							loadingbar = true;
							async=Application.LoadLevelAsync(levelName);	
						}
					} else if (istry == false && !loadingbar) {
						if (GUI.Button (bigplayRect, "", mySkin.customStyles [0])) {
							setting = false;
							loadingbar = true;
							async=Application.LoadLevelAsync(levelName);	
						}
					}
					if (GUI.Button (helpRect, "", mySkin.customStyles [7])) {
						help_window = true;
						setting = false;
						manager.HideBanner ();
					}
			
			
					if (GUI.Button (settingRect, "", mySkin.customStyles [9])) {
						setting = true;
		
					}


					if (GUI.Button (moregameRect, "", mySkin.customStyles [5])) {
						Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Games+Dev");
					}

					if (GUI.Button (shareRect, "", mySkin.customStyles [6])) {						
						SocialNetworks.ShareURL ("Commando Border Assault", "https://play.google.com/store/apps/details?id=com.example.samplegame");
					}
				}
		
				// The help screen is one full-screen button; a click anywhere closes it and brings
				// the banner back.
				if (help_window) {		
					GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), helpScreen);
			
					if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), "", mySkin.customStyles [8])) {
						help_window = false;
						manager.ShowBanner ();
					}
				}

			}

			if (setting) {
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), simplebg);	
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), settingbg);

				// The sound toggle only stores its flag. The music toggles also stop or start this
				// object's AudioSource, so the change is heard at once.
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
					if (GUI.Button (smallsoundOnRect, "", mySkin.customStyles [1])) {
						PlayerPrefs.SetString ("SoundOn", "False");
						PlayerPrefs.Save ();
					}
				} else if (GUI.Button (smallsoundOffRect, "", mySkin.customStyles [2])) {
					
					PlayerPrefs.SetString ("SoundOn", "True");
					PlayerPrefs.Save ();
				}			

				if (PlayerPrefs.GetString ("MusicOn") == "True") {

					if (GUI.Button (smallmusicOnRect, "", mySkin.customStyles [3])) {	
	
						audio.Stop ();
						PlayerPrefs.SetString ("MusicOn", "False");
						PlayerPrefs.Save ();
					}
				} else if (GUI.Button (smallmusicOffRect, "", mySkin.customStyles [4])) {
					audio.Play ();

					PlayerPrefs.SetString ("MusicOn", "True");
					PlayerPrefs.Save ();
				}
		
		
				if (GUI.Button (new Rect (Screen.width * 0.44f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.width * 0.1f), "", mySkin.customStyles [12])) {
					setting = false;
				}
			}

			// While showLoadingBg is set, each OnGUI pass draws a loading backdrop and calls the
			// blocking Application.LoadLevel for levelName.
			if (showLoadingBg) {		
			
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bg_wall);

				GUI.DrawTexture (new Rect (Screen.width*0.7f, Screen.height*0.7f, Screen.width*0.16f, Screen.width*0.16f*65/394), loadingtext);	


				Application.LoadLevel(levelName);

			}
		}
		
	}

	/// <summary>
	/// Coroutine that starts an asynchronous load of the named level, stores the operation in async
	/// for the progress bar and yields until it finishes.
	/// </summary>
	IEnumerator LoadALevel(string levelName) {
				
				async = Application.LoadLevelAsync (levelName);
				yield return async;
				
		}


	/// <summary>
	/// Shows the large activity indicator on handheld devices.
	/// </summary>
	void Load(){
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		Handheld.StartActivityIndicator();
		}
}
