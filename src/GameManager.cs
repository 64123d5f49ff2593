/*
 * Runs a level's HUD and game-state flow. Start resets the shared static flags, counts grenade
 * targets, sizes buttons from the screen and hides ads. Update sends fire-button touches to the
 * firebutton component, eases the camera's field of view toward the zoom the flags select, and
 * toggles pause and scope from keys. OnGUI draws the HUD during play and the pause dialog while
 * paused. When health is at or below zero it plays a death animation and sets isGameOver 1.7 s
 * later, which brings up OnDeath's failure screen. Cash is read from PlayerPrefs at start and
 * saved at either end screen.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Game-state flags are static so any script can read or set them; Start resets them because
    /// static values survive a scene reload.
    /// </summary>
    public static bool isPause;
    public static bool isGameOver;
    public static bool showgrenadetext;
    public GUISkin guiSkin;
    public Texture texBG;
    public Texture pausetex;
    public Texture missionFailedtex;
    public Texture missionCompletetex;
    public Texture FireTexture;
    public Texture gunhitTexture;
    public Texture cashTexture;
    public Texture bulletsTexture;
    public Texture grenadeicon;
    /// <summary>
    /// Each button has a small and a big rect; OnGUI copies the big one into the drawn rect while
    /// the mouse is over the small one, so the button grows on hover.
    /// </summary>
    Rect smallpauseRect;
    Rect bigpauseRect;
    Rect smallrestartRect, bigrestartRect;
    Rect smallresumeRect, bigresumeRect;
    Rect smallmenuRect, bigmenuRect;
    Rect pauserect;
    Rect restartRect;
    Rect resumeRect;
    Rect menuRect;
    Rect gameoverrestartRect;
    Rect gameovermenuRect;
    Rect smallgameovermenu;
    Rect biggameovermenu;
    Rect smallgameoverrestart;
    Rect biggameoverrestart;
    public Texture crosshair;

    //For health
    int INITIAL_HEALTH = 1000;
    /// <summary>
    /// Set to INITIAL_HEALTH in Start; whenever it later differs from that value, OnGUI copies it
    /// into currentHealth, so the bar and the death check follow it.
    /// </summary>
    public static float MAX_HEALTH;
    /// <summary>
    /// OnGUI starts the death sequence once this is zero or below.
    /// </summary>
    public static float currentHealth = 1000f;
    int btnHealthX;
    int btnHealthY;
    int btnHealthWidth;
    int btnHealthHeight;
    public Texture clockBG;
    public Texture clockFG;
    /// <summary>
    /// Gate for the scope toggle: cleared when a toggle fires and restored by SniperAllowed 0.5 s
    /// later.
    /// </summary>
    private bool sniperallowed = true;
    /// <summary>
    /// Loaded from the PlayerPrefs key cash, 0 if absent, and written back on game over or mission
    /// complete.
    /// </summary>
    public static int cash;

    //For Sniper

    public Texture SniperbtnTexture;

    private float newBarWidth;
    public static bool showSniper;

    /// <summary>
    /// Set false by a touch that begins on the scope button; OnGUI resets it at once and uses that
    /// change to toggle zooming.
    /// </summary>
    private bool istexSnipper = true;
    /// <summary>
    /// While false, the scope button is drawn at its pressed size for one GUI pass, then reset to
    /// true.
    /// </summary>
    public static bool checkhitZoom = true;
    public static bool zoom = true;

    Rect zoomRect;
    /// <summary>
    /// Rebuilt in each GUI pass while the fire button shows, so Update tests touches against the
    /// rect from the latest pass.
    /// </summary>
    private Rect firerect;

    //For Grenade
    Rect rectgunhit;
    /// <summary>
    /// Both counts start from the number of objects tagged grenadehitpoint; the HUD shows them as
    /// left/total.
    /// </summary>
    public static int TotalNumberofgrenades;
    bool showsnipertexture;
    public static int leftgrenades;
    public static string grenadetext = string.Empty;

    public GameObject player;
    public static bool missionCleared;
    public static bool customZoom;
    public static bool zoomOut;
    private firebutton firebtn;
    private bool isSnipper;
    /// <summary>
    /// While true and zoomOut is false, Update eases the view toward 9 degrees at half sensitivity.
    /// </summary>
    public static bool zooming;

    bool showad;
    bool showgameoverad;
    bool showlevelcompletead;
    private AdsManager manager;
    void Start()
    {
        // Time.timeScale is global and keeps its value across scene loads, so setting it to 1 here
        // undoes a pause or game-over freeze from an earlier run.
        Time.timeScale = 1.0f;
        isPause = false;
        isGameOver = false;
        missionCleared = false;
        showgrenadetext = false;

        showad = false;
        showgameoverad = false;
        showlevelcompletead = false;
        zoomOut = false;

        cash = PlayerPrefs.GetInt("cash");

        showSniper = false;
        showsnipertexture = false;
        zoom = false;
        checkhitZoom = true;
        zooming = false;
        sniperallowed = true;

        customZoom = false;


        grenadetext = string.Empty;
        // One grenade for each grenade target in the scene.
        TotalNumberofgrenades = GameObject.FindGameObjectsWithTag("grenadehitpoint").Length;
        leftgrenades = TotalNumberofgrenades;
        isSnipper = false;

        // Throws if no object is named firetask or it lacks a firebutton; every fire and hit
        // action goes through this reference.
        firebtn = GameObject.Find("firetask").GetComponent<firebutton>();

        //For Pause States
        smallpauseRect = new Rect(Screen.width * 0.01f, Screen.height * 0.01f, Screen.width * 0.05f, Screen.width * 0.05f * 57 / 66);
        // Heights are a fraction of Screen.width, so buttons keep their shape whatever the screen
        // height; at 1920 wide the small pause button is 96 by about 82.9 and the big one 115.2 by
        // about 99.5.
        bigpauseRect = new Rect(Screen.width * 0.005f, Screen.height * 0.005f, Screen.width * 0.06f, Screen.width * 0.06f * 57 / 66);

        smallrestartRect = new Rect(Screen.width * 0.03f, Screen.height * 0.58f, Screen.width * 0.21f, Screen.width * 0.21f * 61 / 273);
        // Each big variant starts slightly up and left of its small one and is wider, so the
        // enlarged button grows around about the same spot.
        bigrestartRect = new Rect(Screen.width * 0.03f - (Screen.width * 0.01f), Screen.height * 0.58f - (Screen.height * 0.01f), Screen.width * 0.23f, Screen.width * 0.23f * 61 / 273);

        smallmenuRect = new Rect(Screen.width * 0.26f, Screen.height * 0.58f, Screen.width * 0.21f, Screen.width * 0.21f * 61 / 273);
        bigmenuRect = new Rect(Screen.width * 0.255f, Screen.height * 0.575f, Screen.width * 0.23f, Screen.width * 0.23f * 61 / 273);

        smallresumeRect = new Rect(Screen.width * 0.49f, Screen.height * 0.58f, Screen.width * 0.21f, Screen.width * 0.21f * 61 / 273);
        bigresumeRect = new Rect(Screen.width * 0.485f, Screen.height * 0.575f, Screen.width * 0.23f, Screen.width * 0.23f * 61 / 273);

        smallgameovermenu = new Rect(Screen.width * 0.50f, Screen.height * 0.58f, Screen.width * 0.21f, Screen.width * 0.21f * 61 / 273);
        biggameovermenu = new Rect(Screen.width * 0.495f, Screen.height * 0.575f, Screen.width * 0.23f, Screen.width * 0.23f * 61 / 273);

        smallgameoverrestart = new Rect(Screen.width * 0.15f, Screen.height * 0.58f, Screen.width * 0.21f, Screen.width * 0.21f * 61 / 273);
        biggameoverrestart = new Rect(Screen.width * 0.145f, Screen.height * 0.575f, Screen.width * 0.23f, Screen.width * 0.23f * 61 / 273);

        //For Health
        btnHealthWidth = (int)(Screen.height * 0.3345f);
        // Health-bar measures scale with screen height and are truncated to int; at 1080 high the
        // frame is 361 by 46 at x 648, y 29.
        btnHealthHeight = (int)(Screen.height * 0.043f);
        btnHealthX = (int)(Screen.height * 0.6f);
        btnHealthY = (int)(Screen.height * 0.027f);

        MAX_HEALTH = INITIAL_HEALTH;
        currentHealth = 102;
        // Custom styles 4 to 7 are the ammo, cash, grenade-count and grenade-message labels drawn
        // in OnGUI; at 1920 wide style 4 gets font size 38.
        guiSkin.customStyles[4].fontSize = (int)(Screen.width * 0.02f);
        guiSkin.customStyles[5].fontSize = (int)(Screen.width * 0.02f);

        guiSkin.customStyles[6].fontSize = (int)(Screen.width * 0.021f);
        guiSkin.customStyles[7].fontSize = (int)(Screen.width * 0.040f);

        zoomRect = new Rect(Screen.width * 0.85f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.width * 0.15f);

        // Only the exact string False mutes; any other stored value, including none, is rewritten
        // as True and sound is turned on.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            AudioListener.volume = 0;
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1;
           
        }

        manager = AdsManager.SharedObject();

        // Ads are hidden at level start; this class shows them again only on pause, game over and
        // mission complete.
        manager.HideBanner();
        manager.HideAdmobInterstitial();

    }

    // Update is called once per fram
    void Update()
    {

        // Touch firing runs only during live play with the fire button shown.
        if (firebutton.showFirebutton && !isPause && !isGameOver && !missionCleared && currentHealth > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touchCount > 0)
                {
                    // A touch that begins on the fire rect always fires; a held touch moving on it
                    // fires only once 0.3 s have passed since firebutton.t, which spaces out
                    // repeated shots.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (firerect.Contains(Input.GetTouch(i).position))
                        {
                            firebtn.checkhit();
                        }
                    }
                }
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        if (firerect.Contains(Input.GetTouch(i).position))
                        {
                            if (firebutton.t + 0.3f > Time.time)
                            {

                                // This return leaves Update entirely, so the zoom and key handling
                                // below are skipped for that frame.
                                return;
                            }

                            firebtn.checkhit();
                        }
                    }
                }


            }
        }



        // zoomOut wins (90 degrees), then the scope (9), then customZoom (35), else the normal 60;
        // Lerp with t = deltaTime × 4 closes a fraction of the gap each frame, about 6.7% at 60
        // fps, so going from 60 toward 9 the first frame lands near 56.6.
        if (zooming && !zoomOut)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 9.0f, Time.deltaTime * 4.0f);
            // Sensitivity halves while scoped and returns to 1 on the normal view; customZoom and
            // zoomOut leave it as it was.
            rotationlimit.sensitivityX = 0.5f;
            rotationlimit.sensitivityY = 0.5f;
        }
        else if (!zooming && !customZoom && !zoomOut)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60.0f, Time.deltaTime * 4.0f);
            rotationlimit.sensitivityX = 1.0f;
            rotationlimit.sensitivityY = 1.0f;
        }

        if (customZoom && !zooming && !zoomOut)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 35.0f, Time.deltaTime * 4.0f);
        }

        if (zoomOut)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 90.0f, Time.deltaTime * 4.0f);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // isPause flips on every Escape press, but time, audio and ads change only while
            // neither game over nor mission cleared holds.
            isPause = !isPause;
            if (isPause && !isGameOver && !missionCleared)
            {
                Time.timeScale = 0;
                rotationlimit.paused = true;
                AudioListener.volume = 0.0f;

                showad = true;
                if (showad)
                {
                    manager.ShowAdmobInterstitial();
                    manager.ShowBanner();

                    showad = false;
                }



            }
            else if (!isGameOver && !missionCleared)
            {
                Time.timeScale = 1;
                rotationlimit.paused = false;
                // Sound comes back only if the stored setting is True, so a player who muted stays
                // muted.
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    AudioListener.volume = 1.0f;

                manager.HideBanner();
                manager.HideAdmobInterstitial();
            }
        }
        // Space toggles the scope: the first branch turns it on, and only when it is already on
        // does a press turn it off.
        if (Input.GetKeyDown(KeyCode.Space) && !zooming)
        {
            zooming = true;
        }
        else if (zooming)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                zooming = false;
            }
        }


    }


    /// <summary>
    /// Runs 0.5 s after a scope toggle through Invoke, which follows scaled time, so it does not
    /// run while Time.timeScale is 0.
    /// </summary>
    void SniperAllowed()
    {
        zoom = false;
        sniperallowed = true;
    }

    /// <summary>
    /// OnGUI can run several times per frame, once per GUI event, so work that must happen once is
    /// guarded by a flag.
    /// </summary>
    void OnGUI()
    {

        // Event.current.mousePosition uses GUI coordinates with a top-left origin, the same space
        // these rects are drawn in.
        pauserect = smallpauseRect;
        if (smallpauseRect.Contains(Event.current.mousePosition))
        {

            pauserect = bigpauseRect;
        }

        restartRect = smallrestartRect;
        if (smallrestartRect.Contains(Event.current.mousePosition))
        {

            restartRect = bigrestartRect;
        }

        resumeRect = smallresumeRect;
        if (smallresumeRect.Contains(Event.current.mousePosition))
        {

            resumeRect = bigresumeRect;
        }
        menuRect = smallmenuRect;
        if (smallmenuRect.Contains(Event.current.mousePosition))
        {

            menuRect = bigmenuRect;
        }
        gameovermenuRect = smallgameovermenu;
        if (smallgameovermenu.Contains(Event.current.mousePosition))
        {

            gameovermenuRect = biggameovermenu;
        }
        gameoverrestartRect = smallgameoverrestart;
        if (smallgameoverrestart.Contains(Event.current.mousePosition))
        {

            gameoverrestartRect = biggameoverrestart;
        }

        // The HUD and its buttons are drawn only during live play with health above zero.
        if (!isPause && !isGameOver && !missionCleared && currentHealth > 0)
        {
            // The pause button does what the Escape path in Update does when it pauses.
            if (GUI.Button(pauserect, string.Empty, guiSkin.customStyles[0]))
            {
                Time.timeScale = 0;
                isPause = true;
                rotationlimit.paused = true;

                AudioListener.volume = 0.0f;

                manager.ShowBanner();
                manager.ShowAdmobInterstitial();
            }

            if (firebutton.showFirebutton)
            {

                Rect rect = new Rect(Screen.width * 0.468f, Screen.height * 0.487f, Screen.width * 0.04f, Screen.width * 0.04f * 50 / 59);
                GUI.DrawTexture(rect, crosshair);
            }


            GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.01f, Screen.width * 0.15f, Screen.width * 0.15f * 56 / 213), cashTexture);

            GUI.Label(new Rect(Screen.width * 0.16f, Screen.height * 0.03f, Screen.width * 0.14f, Screen.height * 0.21f), string.Empty + cash, guiSkin.customStyles[5]);



            if (showgrenadetext)
            {
                GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.27f), string.Empty + grenadetext, guiSkin.customStyles[7]);
                // Each pass while the message shows queues another call, so the message stays up
                // for about one second from the first pass that showed it.
                Invoke("falsegrenadetext", 1.0f);
            }

            GUI.DrawTexture(new Rect(Screen.width * 0.7f, Screen.height * 0.01f, Screen.width * 0.03f, Screen.width * 0.03f * 85 / 62), grenadeicon);
            // With three grenadehitpoint objects and one grenade used, this reads 2/3.
            GUI.Label(new Rect(Screen.width * 0.75f, Screen.height * 0.03f, Screen.width * 0.14f, Screen.height * 0.21f), string.Empty + leftgrenades + "/", guiSkin.customStyles[6]);
            GUI.Label(new Rect(Screen.width * 0.77f, Screen.height * 0.03f, Screen.width * 0.14f, Screen.height * 0.21f), string.Empty + TotalNumberofgrenades, guiSkin.customStyles[6]);

            //Draw Health Texture

            if (MAX_HEALTH == INITIAL_HEALTH)
            {
                // At full value the bar is the frame width divided by 1.23, for example 361 / 1.23
                // ≈ 293.5 at 1080 high.
                newBarWidth = (MAX_HEALTH / INITIAL_HEALTH) * (btnHealthWidth / 1.23f);
            }
            else
            {
                // Otherwise the bar scales linearly: MAX_HEALTH 500 gives 0.5 × 293.5 ≈ 146.8.
                currentHealth = MAX_HEALTH;
                newBarWidth = (currentHealth / INITIAL_HEALTH) * (btnHealthWidth / 1.23f);
            }

            GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight), clockBG);
            // No fill is drawn once MAX_HEALTH is zero or below.
            if (MAX_HEALTH > 0)
            {
                GUI.DrawTexture(new Rect(Screen.height * 0.6418f, btnHealthY + (btnHealthY * 1.3f), newBarWidth, btnHealthHeight - (btnHealthHeight * 1.6f)), clockFG);
            }
            //Draw and press Sniper button
            if (showSniper)
            {
                // Any touch that begins inside zoomRect counts as a press of the scope button.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);

                    if (zoomRect.Contains(touch.position) && Input.touchCount > 0 && touch.phase == TouchPhase.Began)
                    {
                        checkhitZoom = false;
                        istexSnipper = false;
                    }

                }
                // istexSnipper is reset at once, so the toggle fires once per touch that begins on
                // the button and is then throttled by sniperallowed.
                if (!istexSnipper)
                {
                    istexSnipper = true;

                    if (sniperallowed)
                    {
                        sniperallowed = false;
                        Invoke("SniperAllowed", 0.5f);
                        isSnipper = !isSnipper;

                        // Flipping zooming is what drives the field-of-view change in Update.
                        zooming = !zooming;
                    }
                }

                // For the one pass after a press, the texture is drawn slightly up and left at 15%
                // of the width instead of 13%.
                if (!checkhitZoom)
                {
                    checkhitZoom = true;

                    GUI.DrawTexture(new Rect(Screen.width * 0.85f - (Screen.width * 0.01f), Screen.height * 0.42f - (Screen.height * 0.01f), Screen.width * 0.15f, Screen.width * 0.15f * 128 / 132), SniperbtnTexture);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0.85f, Screen.height * 0.42f, Screen.width * 0.13f, Screen.width * 0.13f * 128 / 132), SniperbtnTexture);
                }
            }


            //Draw Bullet texture
            GUI.DrawTexture(new Rect(Screen.width * 0.831f, Screen.height * 0.01f, Screen.width * 0.15f, Screen.width * 0.15f * 94 / 186), bulletsTexture);
            GUI.Label(new Rect(Screen.width * 0.845f, Screen.height * 0.08f, Screen.width * 0.14f, Screen.height * 0.21f), string.Empty + firebutton.ammo, guiSkin.customStyles[4]);


            if (firebutton.showFirebutton)
            {
                // Touch positions have their origin at the bottom-left, so a rect 2% of the height
                // from the bottom covers the fire texture drawn near the bottom-right in GUI
                // coordinates.
                firerect = new Rect(Screen.width * 0.82f, Screen.height * 0.02f, Screen.width * 0.15f, Screen.width * 0.15f);

                // While checkhitmul is false, the fire texture is drawn at 17% of the width
                // instead of 15% for one pass, then the flag is set back to true.
                if (!firebutton.checkhitmul)
                {
                    firebutton.checkhitmul = true;
                    GUI.DrawTexture(new Rect(Screen.width - (Screen.width * 0.17f) - (Screen.width * 0.01f), Screen.height - (Screen.width * 0.17f * 180 / 185) - (Screen.height * 0.01f), Screen.width * 0.17f, Screen.width * 0.17f * 180 / 185), FireTexture);
                }
                else
                {

                    GUI.DrawTexture(new Rect(Screen.width - (Screen.width * 0.15f) - (Screen.width * 0.015f), Screen.height - (Screen.width * 0.15f * 180 / 185) - (Screen.height * 0.015f), Screen.width * 0.15f, Screen.width * 0.15f * 180 / 185), FireTexture);
                }
            }

            // Editor-only test input: Left Control fires with the same 0.3 s spacing, and F plays
            // the hit animation on every pass it is held.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKey(KeyCode.LeftControl))
                {
                    if (firebutton.t + 0.3f > Time.time)
                    {
                        // This return ends OnGUI early, skipping the rest of the HUD and the
                        // pause, death and end-screen drawing for that pass.
                        return;
                    }

                    firebtn.checkhit();
                }
            }

            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKey(KeyCode.F))
                {
                    firebtn.playhitanim();
                }
            }

            if (firebutton.showgunhitbutton)
            {
                // A touch that begins in rectgunhit plays the hit animation and clears gunhitmul,
                // so the button just below is drawn pressed.
                rectgunhit = new Rect(Screen.width * 0.85f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.width * 0.15f);
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);

                    if (rectgunhit.Contains(touch.position))
                    {

                        if (touch.phase == TouchPhase.Began)
                        {
                            firebtn.playhitanim();
                            firebutton.gunhitmul = false;
                        }
                    }
                }
            }

            if (firebutton.showgunhitbutton)
            {

                if (!firebutton.gunhitmul)
                {
                    firebutton.gunhitmul = true;
                    GUI.DrawTexture(new Rect(Screen.width * 0.85f - (Screen.width * 0.01f), Screen.height * 0.5f - (Screen.height * 0.01f), Screen.width * 0.15f, Screen.width * 0.15f * 128 / 132), gunhitTexture);
                }
                else
                {

                    GUI.DrawTexture(new Rect(Screen.width * 0.85f, Screen.height * 0.5f, Screen.width * 0.13f, Screen.width * 0.13f * 128 / 132), gunhitTexture);
                }
            }



        }

        //Pause state dialog
        if (isPause && !isGameOver && !missionCleared)
        {

            DrawPauseDialog();
        }

        //Death
        if (currentHealth <= 0)
        {
            // This runs on every pass while health is at or below zero: the view widens toward 90
            // degrees, Dead_2 is played on layer 4 with StopAll, and another hit call is queued
            // for 1.7 s, the first of which sets isGameOver.
            zoomOut = true;
            player.animation["Dead_2"].layer = 4;
            player.animation.Play("Dead_2", PlayMode.StopAll);

            Invoke("hit", 1.7f);
        }

        //Game over
        if (isGameOver && !missionCleared)
        {
            // Each pass while game over sets this flag and redraws the failure screen.
            rotationlimit.gameover = true;
            OnDeath();

        }

        //Mission Cleared
        if (missionCleared)
        {
            // Mission complete mutes audio and draws the result screen with menu and restart
            // buttons; unlike OnDeath it leaves Time.timeScale unchanged.
            rotationlimit.missionclear = true;
            AudioListener.volume = 0.0f;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texBG);
            GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.32f, Screen.width * 0.42f, Screen.width * 0.42f * 70 / 656), missionCompletetex);
            if (GUI.Button(gameovermenuRect, string.Empty, guiSkin.customStyles[8]))
            {
                // Scene-changing buttons reset Time.timeScale first, because it stays in force in
                // the next scene.
                Time.timeScale = 1.0f;
                Application.LoadLevel("MainMenu");
            }
            if (GUI.Button(gameoverrestartRect, string.Empty, guiSkin.customStyles[12]))
            {
                Time.timeScale = 1.0f;
                Application.LoadLevel(Application.loadedLevelName);
            }

            // The flag keeps the cash save and the mission-complete ads to one GUI pass.
            if (!showlevelcompletead)
            {
                PlayerPrefs.SetInt("cash", cash);
                manager.ShowBanner();
                manager.ShowAdmobInterstitial();
                showlevelcompletead = true;
            }



        }
    }

    void falsegrenadetext()
    {
        showgrenadetext = false;
        // Drops the duplicate calls queued by later GUI passes so they cannot hide a later message
        // early.
        CancelInvoke("falsegrenadetext");
    }

    /// <summary>
    /// Drawn on each GUI pass while paused; its buttons use the hover-adjusted rects chosen at the
    /// top of OnGUI.
    /// </summary>
    void DrawPauseDialog()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texBG);
        GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.width * 0.3f * 69 / 335), pausetex);
        // Resume clears the pause flags, restarts time, restores sound only if the setting is
        // True, and hides the ads.
        if (GUI.Button(resumeRect, string.Empty, guiSkin.customStyles[9]))
        {
            isPause = false;
            rotationlimit.paused = false;
            Time.timeScale = 1;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioListener.volume = 1.0f;

            manager.HideBanner();
            manager.HideAdmobInterstitial();
        }
        if (GUI.Button(menuRect, string.Empty, guiSkin.customStyles[8]))
        {
            Time.timeScale = 1.0f;
            Application.LoadLevel("MainMenu");
        }
        if (GUI.Button(restartRect, string.Empty, guiSkin.customStyles[10]))
        {

            Time.timeScale = 1.0f;
            Application.LoadLevel(Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Draws the failure screen and freezes time; it is called every GUI pass while game over, so
    /// the banner flag keeps the cash save and the ad from repeating.
    /// </summary>
    public void OnDeath()
    {
        AudioListener.volume = 0.0f;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texBG);
        GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.32f, Screen.width * 0.42f, Screen.width * 0.42f * 70 / 652), missionFailedtex);
        // Time is frozen on every pass, so both buttons set timeScale back to 1 before loading a
        // scene.
        Time.timeScale = 0;
        if (GUI.Button(gameoverrestartRect, string.Empty, guiSkin.customStyles[11]))
        {
            Time.timeScale = 1.0f;
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (GUI.Button(gameovermenuRect, string.Empty, guiSkin.customStyles[8]))
        {
            Time.timeScale = 1.0f;
            Application.LoadLevel("MainMenu");
        }

        if (!showgameoverad)
        {
            PlayerPrefs.SetInt("cash", cash);
            manager.ShowBanner();
            showgameoverad = true;
        }


    }
    /// <summary>
    /// Queued by the death branch of OnGUI; setting this flag is what switches OnGUI to the failure
    /// screen.
    /// </summary>
    void hit()
    {
        isGameOver = true;
    }

    void deathtrue()
    {

    }
}
