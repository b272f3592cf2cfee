/*
 * Runs the in-game flow of a touch race. It draws the score, hit-tests single touches against GUI
 * textures and switches among three overlays: a back menu, a pause dialog and an end-of-run
 * screen. Opening an overlay hides the play controls, sets the static GamePause flag and freezes
 * time with Time.timeScale = 0. Closing one shows the controls again and sets timeScale back to 1.
 * reset_Game1 restarts a run by starting the road and player reset coroutines and swapping the car
 * model. The best score and the games-played count live in PlayerPrefs, which StoreRecord keeps
 * current.
 */
using UnityEngine;
using System.Collections;
public class GameControl : MonoBehaviour {

	/// <summary>
	/// Distance score shared through a static field; Update clamps negatives to 0, and the score is
	/// always shown with an " m" suffix.
	/// </summary>
	[System.NonSerialized]
	public static int score = 0;
	[System.NonSerialized]
	public static float speed = 1f;
	/// <summary>
	/// Raised by reset_Game1 at each restart; nothing in this class lowers it again.
	/// </summary>
	[System.NonSerialized]
	public static bool reset = false;

    public GUITexture back_tab;
    public GUITexture back_winner;
    public GUITexture back_race;
    public GUITexture back_quit;

    public GUITexture back_button;

    public GUITexture cs_playagain;
    public GUIText cs_score;
    public GUIText cs_score1;
    public GUIText cs_highscore;
    public GUIText cs_highscoreText;
    public GUITexture cs_tab;
    public GUITexture cs_quit;


    public GUITexture pause_bg;
    public GUITexture areyousure;
    public GUITexture rock_on;
    public GUITexture restart;
    public GUITexture reset_Game;
    public GUIText score_text;

	public GameObject player_car;
	public GameObject road;

    public GUITexture gui_left;
    public GUITexture gui_right;
    public GameObject RecordTexture;
    /// <summary>
    /// Lets StoreRecord raise the record banner at most once per run; Start and reset_Game1 clear
    /// it.
    /// </summary>
    public bool displayRecord = false;
	/// <summary>
	/// True while any overlay is open; Escape handling reads it to choose between opening and
	/// closing the back menu.
	/// </summary>
	[System.NonSerialized]
	public static bool GamePause = false;
    public int flag;
    public int numberOfGamePlayed=0;
    public bool playerAlive = true;
    /// <summary>
    /// Either 0 or 1, choosing which of the first two playerCarModel entries is active, so that
    /// array needs at least two elements.
    /// </summary>
    public int playerArtworkIndex = 0;
        
    public GameObject[] playerCarModel;
    
    public AudioClip  buttonClick;

    public Settings my_script;

	[System.NonSerialized]
	public static int AdCounter;
    
    public virtual void Awake()
    {
    }

    /// <summary>
    /// Unboxes the argument, so anything but a boxed bool throws InvalidCastException.
    /// </summary>
    public virtual void SetPlayerAlive(object value)
    {
        playerAlive = (bool)value;
    }

    public virtual void Start()
	{

       
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        playerArtworkIndex = 0;
        playerAlive = true;
        cs_score1.material.color = Color.white;
        // Hides every overlay at startup; disable_back is a coroutine because it waits briefly
        // before clearing GamePause.
        disable_Pause ();
		disable_cs ();	 
		StartCoroutine (disable_back());
		RecordTexture.active = false;
        displayRecord = false;
        flag = 1;
        // Counts this game as played; StoreRecord shows the record banner only once this count is
        // above 1, so a first game never shows it.
        PlayerPrefs.SetInt("numberOfGamePlayed", (PlayerPrefs.GetInt("numberOfGamePlayed") + 1));
        AdMobPlugin.CreateInterstitialView("YOUR_ADMOB_INTERSTITIAL_ID");
    }

    /// <summary>
    /// Shows the record banner, then after 2 s hides it by zeroing its alpha while leaving the
    /// object active.
    /// </summary>
    public virtual IEnumerator EnableHighScoreRecord()
    {
        RecordTexture.active = true;
        yield return new WaitForSeconds(2f);
        Color recordColor = RecordTexture.guiTexture.color;
        recordColor.a = 0;
        RecordTexture.guiTexture.color = recordColor;
    }

    /// <summary>
    /// The back, score, pause and left/right controls are hidden together whenever an overlay
    /// opens, and enable_gameGUI shows them again on every close path.
    /// </summary>
    public virtual void disable_gameGUI()
	{
        back_button.enabled = false;	
		score_text.enabled = false;	
        reset_Game.enabled = false;
        gui_left.enabled=false;
        gui_right.enabled=false;
    }

	public virtual void enable_gameGUI()
	{
        back_button.enabled = true;	
		score_text.enabled = true;	
        reset_Game.enabled = true;
        gui_left.enabled=true;	
		gui_right.enabled=true;	
	}

	/// <summary>
	/// timeScale must be 1 before the wait, because WaitForSeconds never completes while time is
	/// frozen; GamePause is cleared only 0.05 s after the menu is hidden.
	/// </summary>
	public virtual IEnumerator disable_back()
	{
        Time.timeScale = 1;
		
        back_tab.enabled = false;
        back_winner.enabled = false;
        back_race.enabled = false;
        back_quit.enabled = false;
		
        enable_gameGUI ();	
		yield return new WaitForSeconds (0.05f);
        GamePause = false;
	
	}

	public virtual void enable_back()
	{  
		GamePause = true;
		back_race.enabled = true;
		Time.timeScale = 0;
		disable_gameGUI ();
		back_tab.enabled = true;
        back_winner.enabled = true;
		back_quit.enabled = true;
	
	}

	public virtual void disable_cs()
	{
		cs_playagain.enabled = false;
		cs_score.enabled = false;
		cs_score1.enabled = false;
		cs_highscore.enabled = false;
		cs_highscoreText.enabled = false;
		cs_tab.enabled = false;
		cs_quit.enabled = false;
		enable_gameGUI ();	
	}

	/// <summary>
	/// Marks the player dead, which also turns off the Escape shortcut in Update, then fills in
	/// this run's score and the stored best before freezing time.
	/// </summary>
	public virtual void enable_cs()
	{
        playerAlive = false;
		disable_gameGUI ();
		GamePause=true;
        
        cs_score.enabled = true;
        cs_score1.enabled = true;
        // With score 120 the label reads ": 120 m".
        cs_score1.text = ((": " + score)+" m");
        cs_highscore.enabled = true;
        cs_highscore.text = ((": " + PlayerPrefs.GetInt("Score"))+" m");
        cs_highscoreText.enabled = true;
		cs_tab.enabled = true;
		cs_quit.enabled = true;	
		cs_playagain.enabled=true;
		Time.timeScale = 0;
	}

	public virtual void disable_Pause()
	{
        pause_bg.enabled = false;
		areyousure.enabled = false;
        rock_on.enabled = false;
		restart.enabled = false;
		enable_gameGUI ();
		Time.timeScale = 1;
		GamePause=false;
	}

	public virtual void enable_Pause()
	{
		disable_gameGUI ();
		GamePause=true;
        pause_bg.enabled = true;
		areyousure.enabled = true;
		rock_on.enabled = true;
		restart.enabled = true;
		Time.timeScale = 0;
	}

	public virtual IEnumerator reset_Game1()
	{

        // Time is unfrozen first so the 0.1 s wait below can complete.
        Time.timeScale = 1;

        Global.saveGameData();

        PlayerPrefs.SetInt("numberOfGamePlayed", (PlayerPrefs.GetInt("numberOfGamePlayed") + 1));

        StartCoroutine(road.GetComponent<RoadController>().reset_Road());
        StartCoroutine(player_car.GetComponent<player>().Reset_Player());
        
        playerAlive = true;
        reset = true;
        displayRecord = false;
        GamePause = false;
        // Swaps the car model on each restart: index 0 becomes 1, which shows model 1 and hides
        // model 0, and the next restart swaps back.
        if (playerArtworkIndex == 0)
        {
            playerArtworkIndex = 1;

            playerCarModel[1].SetActive(true);
            playerCarModel[0].SetActive(false);
        }
        else
        {
            playerArtworkIndex = 0;
            playerCarModel[0].SetActive(true);
            playerCarModel[1].SetActive(false);
        }
        // The overlays stay visible for 0.1 s while the resets start, then both are closed, which
        // restores the controls and sets timeScale to 1.
        yield return new WaitForSeconds(0.1f);
        disable_Pause();
        disable_cs();
    }

    public virtual void ExitToMainMenu()
    {

        // Saves the global data before the menu scene is loaded.
        Global.saveGameData();

        Application.LoadLevel("screen_menu");
		AdMobPlugin.requestInterstitalAd(false);

    }

    public virtual void Update()
    {
       
        // Runs even while the tutorial is shown; the rest of Update is skipped then.
        if (score < 0)
            score = 0;

        if (Global.showTutorial)
            return;

        score_text.guiText.text = ("Score : " + score)+" m";
       
        // Only single-finger touches are handled, and only in the frame they begin; each button
        // counts only while it is enabled, so the open overlay decides which buttons respond.
        if (Input.touchCount == 1)
        {

			Touch touch = (Input.touches[0]);
            if (((touch.phase) == TouchPhase.Began))
            {

                if ((reset_Game.guiTexture.HitTest(touch.position) && reset_Game.enabled))
                {
                    PlayAudioClip();
                    FlurryAndroid.logEvent("Pause", true);
                    enable_Pause();
                }

                // The back button and the back-menu buttons form one else-if chain, so at most one
                // of them fires per tap.
                if ((back_button.guiTexture.HitTest(touch.position) && back_button.enabled))
                {
                    PlayAudioClip();
                    FlurryAndroid.endTimedEvent("Pause");
                    enable_back();
                }
                else if ((back_race.guiTexture.HitTest(touch.position) && back_race.enabled))
                {
                    PlayAudioClip();
                    Debug.Log("reset:>>>>");
                    StartCoroutine(disable_back());
                }
                else if ((back_quit.guiTexture.HitTest(touch.position) && back_quit.enabled))
                {
                    PlayAudioClip();
                    ExitToMainMenu();
                }

                // Pause dialog: restart begins a new run, while rock_on resumes play.
                if ((restart.guiTexture.HitTest(touch.position) && restart.enabled))
                {
                    PlayAudioClip();
                    StartCoroutine(reset_Game1());
                }
                else if ((rock_on.guiTexture.HitTest(touch.position) && rock_on.enabled))
                {
                    PlayAudioClip();
                    disable_Pause();
                }

                // End-of-run screen: play again restarts the run, quit returns to the menu.
                if ((cs_playagain.guiTexture.HitTest(touch.position) && cs_playagain.enabled))
                {
                    PlayAudioClip();
                    StartCoroutine(reset_Game1());
                }
                else if ((cs_quit.guiTexture.HitTest(touch.position) && cs_quit.enabled))
                {
                    PlayAudioClip();
                    ExitToMainMenu();
                }


                

            }

        }

        // A new StoreRecord coroutine starts every frame, so the record check keeps up with the
        // growing score.
        StartCoroutine (StoreRecord ());
		
		// Keyboard shortcuts: C and K restart, R pauses, Escape toggles the back menu and Q quits.
		if ((Input.GetKeyUp(KeyCode.C)))
			StartCoroutine (reset_Game1());
		if ((Input.GetKeyUp(KeyCode.R)))
		{
            Time.timeScale = 0;
			enable_Pause ();
		}
		if ((Input.GetKeyUp(KeyCode.K)))
			StartCoroutine (reset_Game1());
        // If an overlay is open, Escape closes both the back menu and the pause dialog.
        if ((Input.GetKeyUp(KeyCode.Escape)) && playerAlive && !Global.showTutorial)
        {
            if (!GamePause)
                enable_back();
            else
            {
                StartCoroutine(disable_back());
                disable_Pause();
            }
        }
		if ((Input.GetKeyUp(KeyCode.Q)))
		{
            Time.timeScale = 1;
			ExitToMainMenu ();
		}
    }

	/// <summary>
	/// Example: stored best 300 and score 301 in the second game played, so Score becomes 301,
	/// Global.bestScore mirrors it and the banner shows. While the banner is active the data is
	/// saved, and the banner is hidden after 2 s.
	/// </summary>
	public virtual IEnumerator StoreRecord()
	{
        if ((score > PlayerPrefs.GetInt("Score")))
        {
            Global.bestScore = score;
            PlayerPrefs.SetInt("Score", score);
            if (!displayRecord && PlayerPrefs.GetInt("numberOfGamePlayed") > 1)
            {
                displayRecord = true;
                RecordTexture.active = true;
             
            }
        } 
        if ((RecordTexture.active == true))
        {
            Global.saveGameData();
            yield return new WaitForSeconds(2f);
            RecordTexture.active = false;
        
        }
    
    }

    /// <summary>
    /// Plays the click only when GET_SFX returns 1.
    /// </summary>
    public virtual void PlayAudioClip()
    {
    

      if(my_script.GET_SFX()==1)
      audio.Play();
    }

    public virtual void Main()
    {

    }


}
