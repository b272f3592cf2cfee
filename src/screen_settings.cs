/*
 * Runs the main menu as a state machine keyed on the whichScreen string. Update reads the back key
 * and single taps, hit-tests the GUITexture buttons and swaps screens through Do_gameObject
 * coroutines, each of which changes an object's active state after 0.5 s. Start must run before
 * any tap is handled, because my_script is assigned there and both PlayAudioClip and the toggles
 * use it. The static Settings values bg_music and sfx are read as 1 for on and 2 for off. They
 * pick the toggle textures, and changes are written back through my_script.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class screen_settings : MonoBehaviour
{
 public GameObject screen_setting;
 public GameObject screen_help;
 public GameObject screen_credits;
 public GameObject screen_menu;
 public GameObject QuitGamePopUp;

 public GUITexture credit_help;
 public GUITexture setting_help;
 public GUITexture setting_back;
 public GUITexture help_back;
 public GUITexture credit_back;

 public GUITexture menu_credit;
 public GUITexture menu_help;
 public GUITexture menu_setting;

 public GUITexture music;
 public Texture2D off_texture;

 public GUITexture sfx;
 public Texture2D on_texture;

 public GUIText help_text;
 public GUITexture menu_play;

 public GUITexture credit_play;
 public GUITexture setting_play;
 public AudioClip buttonClick;

 public GUITexture quit_Game;
 public GUITexture rockOn_Game;
 
 public AudioSource audioHandler;

 /// <summary>
 /// Holds one of "menu", "setting", "help", "credit" or "exitConfirmation"; only these values are
 /// compared anywhere.
 /// </summary>
 private String whichScreen = "menu";
 private String animationName = "menu_animation_1";

 private Settings my_script;
 /// <summary>
 /// The credit button's resting scale and its pressed scale; Update sets the pressed one on tap and
 /// restores the resting one when the touch ends.
 /// </summary>
 public Vector3 originalScale_menu_credit;
 public Vector3 targetScale_menu_credit;
 
 public virtual void Awake ()
 {
  Global.loadGameData ();
  // WaitForSeconds runs on scaled time, so with a timeScale of 0 none of the screen toggles below
  // would ever run.
  Time.timeScale = 1;
  StartCoroutine(Do_gameObject(screen_menu,false,null));
  StartCoroutine(Do_gameObject(screen_setting,false,null));
  StartCoroutine(Do_gameObject(screen_help,false,null));
  StartCoroutine(Do_gameObject(screen_credits,false,null));
  StartCoroutine(Do_gameObject(screen_menu,true,null));
  StartCoroutine(Do_gameObject(QuitGamePopUp,false,null));
 }
 
 public virtual void Start ()
 {
  FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false,false);
  this.check_music_sfx();
  my_script = GetComponent<Settings>();
  originalScale_menu_credit = menu_credit.transform.localScale;
  // Example: a resting scale of (1,1,1) gives a pressed scale of (1.02,1.02,1.02).
  targetScale_menu_credit = originalScale_menu_credit + new Vector3(0.02f,0.02f,0.02f);
  menu_credit.transform.localScale = originalScale_menu_credit;
 }
 
 public virtual IEnumerator PlayGame ()
 {
  // The half-second delay leaves time for the 0.1 s button pulse and the click sound before the
  // scene is replaced.
  yield return new WaitForSeconds(0.5f);
  Debug.Log("play");
  Application.LoadLevel("screen_gamescene");
 }

 /// <summary>
 /// active is unboxed with a cast, so it must hold a bool; any other value throws when the delay
 /// ends.
 /// </summary>
 public virtual IEnumerator Do_gameObject (GameObject screen, object active, object anName)
 {
  yield return new WaitForSeconds(0.5f);
  screen.SetActiveRecursively((bool)active);
 }

 public virtual void check_music_sfx ()
 {
  // Only the value 1 shows the on texture; every other value shows the off texture.
  if (Settings.bg_music == 1)
   music.guiTexture.texture = on_texture;
  else 
   music.guiTexture.texture = off_texture;
  if (Settings.sfx == 1)
   sfx.guiTexture.texture = on_texture;
  else 
   sfx.guiTexture.texture = off_texture;
 }

 public virtual void Update ()
 {
  // The back key cycles through the screens: the exit popup returns to the menu, any sub-screen
  // returns to the menu, and the menu opens the exit popup. The branches are chained with else-if,
  // so only one of them runs per press.
  if (Input.GetKeyUp(KeyCode.Escape))
   if (this.whichScreen=="exitConfirmation")
  {
   StartCoroutine(Do_gameObject(QuitGamePopUp,false,null));
   StartCoroutine(Do_gameObject(screen_menu,true,null));
   StartCoroutine(Do_gameObject(screen_setting,false,null));
   StartCoroutine(Do_gameObject(screen_help,false,null));
   StartCoroutine(Do_gameObject(screen_credits,false,null));
   whichScreen="menu";
  }
  else if (this.whichScreen!="menu")
  {
   StartCoroutine(Do_gameObject(screen_setting,false,null));
   StartCoroutine(Do_gameObject(screen_credits,false,null));
   StartCoroutine(Do_gameObject(screen_help,false,null));
   StartCoroutine(Do_gameObject(screen_menu,true,null));
   whichScreen="menu";
  }
  else if (this.whichScreen=="menu")
  {
   StartCoroutine(Do_gameObject(QuitGamePopUp,true,null));
   StartCoroutine(Do_gameObject(screen_menu,false,null));
   StartCoroutine(Do_gameObject(screen_setting,false,null));
   StartCoroutine(Do_gameObject(screen_help,false,null));
   StartCoroutine(Do_gameObject(screen_credits,false,null));
   whichScreen="exitConfirmation";
  }
  // Only frames with exactly one touch are handled; multi-touch input is ignored.
  if (Input.touchCount == 1)
  {
   Touch touch = Input.touches[0];
   if (touch.phase == TouchPhase.Began)
    if (this.whichScreen=="setting")
   {
    Debug.Log("setting screen clicked");
    // The inner if takes the else, so both the on and off branches need a hit on the sfx button.
    // Turning sound on calls audioHandler directly because sfx still reads 2 at that moment.
    if (sfx.guiTexture.HitTest(touch.position))
     if (Settings.sfx == 1)
    {
     sfx.guiTexture.texture = off_texture;
     my_script.SET_SFX(2);
    }
    else if (Settings.sfx == 2)
    {
     audioHandler.Play();
     sfx.guiTexture.texture = on_texture;
     my_script.SET_SFX(1);
    }
    if (music.guiTexture.HitTest(touch.position))
    {
     PlayAudioClip();
     if (Settings.bg_music == 1)
     {
      this.audio.Stop();
      my_script.SET_BG_MUSIC(2);
      music.guiTexture.texture = off_texture;
     }
     else if (Settings.bg_music == 2)
     {
      // Stopping before playing restarts the music from its beginning.
      this.audio.Stop();
      this.audio.Play();
      PlayAudioClip();
      my_script.SET_BG_MUSIC(1);
      music.guiTexture.texture = on_texture;
     }
    }
    if (setting_back.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(setting_back,0.02f,0.1f));
     StartCoroutine(Do_gameObject(screen_setting,false,null));
     StartCoroutine(Do_gameObject(screen_menu,true,null));
     whichScreen="menu";
     Debug.Log("u pressed setting back");
    }
   }
   else if (this.whichScreen=="help")
   {
    Debug.Log("help screen clicked");
    if (help_back.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(help_back,0.02f,0.1f));
     StartCoroutine(Do_gameObject(screen_help,false,null));
     StartCoroutine(Do_gameObject(screen_menu,true,null));
     whichScreen="menu";
    }
   }
   else if (this.whichScreen=="credit")
   {
    Debug.Log("credit screen clicked");
    // This only pulses the button; it doesn't change the screen or whichScreen.
    if (credit_back.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(credit_back,0.02f,0.1f));
     Debug.Log("u pressed credit back");
    }
   }
   else if (this.whichScreen=="menu")
   {
    Debug.Log("menu screen clicked");
    if (menu_help.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(menu_help,0.02f,0.1f));
     StartCoroutine(Do_gameObject(screen_help,true,null));
     StartCoroutine(Do_gameObject(screen_menu,false,null));
     whichScreen="help";
    }
    else if (menu_credit.guiTexture.HitTest(touch.position))
    {
     PlayAudioClip();
     // The enlarged scale stays until the TouchPhase.Ended check below resets it.
     menu_credit.transform.localScale = targetScale_menu_credit;
     Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
    }
    else if (menu_setting.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(menu_setting,0.02f,0.1f));
     StartCoroutine(Do_gameObject(screen_setting,true,null));
     StartCoroutine(Do_gameObject(screen_menu,false,null));
     whichScreen="setting";
    }
    else if (menu_play.guiTexture.HitTest(touch.position))
    {
     StartCoroutine(ScaleButton(menu_play,0.02f,0.1f));
     StartCoroutine(this.PlayGame());
     FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false,false);
    }
   }
   else if (this.whichScreen=="exitConfirmation")
    if (quit_Game.guiTexture.HitTest(touch.position))
   {
    PlayAudioClip();
    Application.Quit();
   }
   else if (rockOn_Game.guiTexture.HitTest(touch.position))
   {
    PlayAudioClip();
    StartCoroutine(Do_gameObject(QuitGamePopUp,false,null));
    StartCoroutine(Do_gameObject(screen_menu,true,null));
    StartCoroutine(Do_gameObject(screen_setting,false,null));
    StartCoroutine(Do_gameObject(screen_help,false,null));
    StartCoroutine(Do_gameObject(screen_credits,false,null));
    whichScreen="menu";
   }
   
   // This sits outside the Began branch, so any single-touch release restores the credit button's
   // scale, whatever screen is shown.
   if (touch.phase == TouchPhase.Ended)
   {
   	   menu_credit.transform.localScale = originalScale_menu_credit;
   }
  }
 }
 
 /// <summary>
 /// Grows the element by scaleFactor on each axis for time seconds, then restores the scale it read
 /// at the start. With 0.02 and 0.1, a scale of 1 becomes 1.02 for a tenth of a second.
 /// </summary>
 public virtual IEnumerator ScaleButton (GUITexture guiElement, float scaleFactor, float time)
 {
  PlayAudioClip();
  Vector3 originalScale = guiElement.transform.localScale;
  Vector3 targetScale = originalScale + new Vector3(scaleFactor,scaleFactor,scaleFactor);
  guiElement.transform.localScale = targetScale;
  yield return new WaitForSeconds(time);
  guiElement.transform.localScale = originalScale;
 }

 public virtual void PlayAudioClip ()
 {
  // Plays the click only when GET_SFX reports 1, meaning on.
  if (my_script.GET_SFX()==1)
   audioHandler.Play();
 }

 public virtual void Main ()
 {
 }
}
