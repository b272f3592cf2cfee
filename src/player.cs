/*
 * Drives the player in a four-lane forward runner: each unpaused frame, Update moves the transform
 * forward by speed and sideways by swipe_control, and publishes the floor of z as the score. Keys,
 * or taps on the left or right half of the screen, go through swipe_fun, which starts a swipe
 * coroutine that sets swipe_control in timed steps and then snaps x to an exact lane value. Named
 * trigger and collision hits either raise speed or start one of three crash coroutines, which
 * pause the game, free the rigidbody, play a tumble and call enable_cs on GameControl.
 * Reset_Player undoes a crash and restarts play after a short wait, and GameControl.GamePause is
 * the shared flag every part checks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class player : MonoBehaviour
{
    public AudioClip speed_boost_clip;
    public AudioClip player_crash_clip;
    public AudioClip player_wallhit_clip;
    public AudioClip player_trap_clip;
    public AudioClip player_move_LtoR;
    public AudioClip player_move_RtoL;
	public GameObject mainCamera;
	public float StartSpeed = 0.05f;
	/// <summary>
	/// Per-frame forward distance along z, not scaled by Time.deltaTime, so the actual pace depends
	/// on frame rate; Awake overwrites it with StartSpeed.
	/// </summary>
	public float speed = 0.05f;
	public float jumpSpeed = 0.1f;
	public float gravity = 10.0f;
	public float maxSpeed = 4f;
	public float increaseSpeed = 0.01f;
	
	public GUITexture GUI_Left;
	public GUITexture GUI_Right;
	
	public Transform GameController1;
	public Transform CamController;
	/// <summary>
	/// Rebuilt every unpaused frame as (swipe_control, 0, speed) before it is applied with
	/// Translate.
	/// </summary>
	Vector3 moveDirection = Vector3.zero;	
	/// <summary>
	/// Sideways distance added each frame while a swipe runs; zero means no swipe is in progress,
	/// and swipe_fun ignores input until it returns to zero.
	/// </summary>
	float swipe_control;
	/// <summary>
	/// Lane x positions from left to right; swipes compare x to these with exact equality, which
	/// holds only because every swipe ends by assigning one of them.
	/// </summary>
	float lane1 = -0.5925f, lane2 = -0.1926f, lane3 = 0.205f, lane4 = 0.6034f;
	float score;
	bool  canRotate;
	float playerYspeed;
    Vector3 reset_player_place;
	Transform myTransform;
		
	// jet
	public Transform jet;
	public Transform leftJet;
	public Transform rightJet;	
	
	public Transform explosionPrefab;
	public bool gamePlayActive;
	public int interstitialCounter;
	
	public Settings my_script;

	//---- swipe
	public float startTime;
	public Vector2 startPos;
	public bool couldBeSwipe;
	public float comfortZone; //pixels
	public  float minSwipeDist;
	public  float maxSwipeTime;
	/// <summary>
	/// Rotation and translation rates for the crash tumbles; they keep their last values between
	/// crashes.
	/// </summary>
	private float loctx,locty,loctz,locrx,locry,locrz;
	public virtual void Awake()
	{
		speed = StartSpeed; 
	}	
	
	public virtual void Start()
	{
		CamController.transform.localPosition = new Vector3(0,0,-2.170897f);
		gamePlayActive = true;
		interstitialCounter = 0;
		GameControl.GamePause = false;
        myTransform = transform;
        Vector3 startPosition = myTransform.transform.position;
        // The player always starts in the second lane, and this position is stored as the respawn
        // point for Reset_Player.
        startPosition.x = lane2;
        myTransform.transform.position = startPosition;
		reset_player_place.x = myTransform.position.x;
		reset_player_place.y = myTransform.position.y;
		reset_player_place.z = myTransform.position.z;
		
		// Freezing Y position and all rotations leaves the rigidbody free to move only in X and Z;
		// the crash coroutines clear these constraints, so Reset_Player applies them again.
		myTransform.rigidbody.constraints = 
					/***/RigidbodyConstraints.FreezePositionY | // player dont move Y
							RigidbodyConstraints.FreezeRotationX | // player dont rotate X
							RigidbodyConstraints.FreezeRotationY | // player dont rotate Y
							RigidbodyConstraints.FreezeRotationZ	// player dont rotate Z
							/***/;
		
		AdMobPlugin.CreateInterstitialView("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
	
	
	/// <summary>
	/// Undoes a crash: restores speed, rotation, velocity, spawn position, jets and constraints,
	/// then waits 0.09 s before setting gamePlayActive and clearing the pause, so input and
	/// movement resume only after the reset has settled.
	/// </summary>
	public virtual IEnumerator Reset_Player()
	{	
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
		CamController.transform.localPosition = new Vector3(0,0,-2.170897f);
		CamController.GetComponent<CAMERA>().Reset_Camera();
		canRotate = false;
		speed = StartSpeed;	
		myTransform.Rotate(0,0,0);
		
		Quaternion rotation = myTransform.rigidbody.rotation;
		rotation.x = 0;
		myTransform.rigidbody.rotation = rotation;
		rotation = myTransform.rigidbody.rotation;
		rotation.y = 0;
		myTransform.rigidbody.rotation = rotation;
		rotation = myTransform.rigidbody.rotation;
		rotation.z = 0;
		myTransform.rigidbody.rotation = rotation;
		
		myTransform.rigidbody.velocity = Vector3.zero;
		myTransform.rigidbody.angularVelocity = Vector3.zero;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = false;
		

		Vector3 position = myTransform.position;
		position.x = reset_player_place.x;
		myTransform.position = position;
		position = myTransform.position;
		position.y = reset_player_place.y;
		myTransform.position = position;
		position = myTransform.position;
		position.z = reset_player_place.z;
		myTransform.position = position;

		
		jet.active = true;
		leftJet.active = true;
		rightJet.active = true;
		swipe_control = 0;
		// Must be reapplied here because each crash coroutine sets the constraints to None.
		myTransform.rigidbody.constraints = 
						/***/RigidbodyConstraints.FreezePositionY | // player dont move Y
								RigidbodyConstraints.FreezeRotationX | // player dont rotate X
								RigidbodyConstraints.FreezeRotationY | // player dont rotate Y
								RigidbodyConstraints.FreezeRotationZ	// player dont rotate Z
								/***/;
		yield return new WaitForSeconds(0.09f);
		gamePlayActive = true;
		GameControl.GamePause = false;
		// Background music restarts only when the setting returns 1.
		if (my_script.GET_BG_MUSIC() == 1)
			mainCamera.GetComponent<AudioSource>().audio.Play();
	}
	
	/// <summary>
	/// Leftward lane change: the offsets are negative, -0.05 per frame for 0.09 s and then -0.03
	/// for 0.06 s, before x is set exactly to the target lane. The argument must be a boxed float,
	/// or the cast throws.
	/// </summary>
	public virtual IEnumerator swipe_Set2(object whichlane)
	{	
		swipe_control = -0.05f;
		yield return new WaitForSeconds(0.09f);			
		
		swipe_control = -0.03f;
		yield return new WaitForSeconds(0.06f);
		swipe_control = 0;
		Vector3 position = myTransform.transform.position;
		position.x = (float) whichlane;
		myTransform.transform.position = position;
	}
	
	/// <summary>
	/// When the player is already in the leftmost lane, it nudges left and then back right for a
	/// bounce before restoring lane1 exactly. From any other lane, it starts swipe_Set2 toward the
	/// next lane to the left.
	/// </summary>
	public virtual IEnumerator swipe_Left()
	{
		if (Settings.sfx == 1)
		{
			audio.clip = player_move_RtoL;
			audio.Play();
		}
		if(myTransform.transform.position.x == lane1)
		{		

			swipe_control = -0.03f;
			yield return new WaitForSeconds(0.09f);
			
			swipe_control = 0.03f;
			yield return new WaitForSeconds(0.09f);																
			if (Settings.sfx == 1)
			{
				audio.clip = player_wallhit_clip;
				audio.Play();
			}
			swipe_control = 0;
			Vector3 position = myTransform.transform.position;
			position.x = lane1;
			myTransform.transform.position = position;
		}
		
		else if (myTransform.transform.position.x == lane2)		
			StartCoroutine( swipe_Set2(lane1));	
		
		
		else if (myTransform.transform.position.x == lane3)		
			StartCoroutine( swipe_Set2(lane2));	

		
		else if (myTransform.transform.position.x == lane4)		
			StartCoroutine( swipe_Set2(lane3));	
		
		else	
			StartCoroutine( swipe_Set2(lane3));	
		
	
		
	}
	
	

	//--------------------
	
	public virtual IEnumerator swipe_Set1(object whichlane)
	{	
		swipe_control = 0.05f;
		yield return new WaitForSeconds(0.09f);			
		
		swipe_control = 0.03f;
		yield return new WaitForSeconds(0.06f);
		swipe_control = 0;
		Vector3 position = myTransform.transform.position;
		position.x = (float )whichlane;
		myTransform.transform.position = position;
	}
	
	/// <summary>
	/// When the player is already in the rightmost lane, it bounces right and then left before
	/// restoring lane4 exactly. From any other lane, it hands off to a lane-change coroutine.
	/// </summary>
	public virtual IEnumerator swipe_Right()
	{		
		if (Settings.sfx == 1)
		{
			audio.clip = player_move_LtoR;
			audio.Play();
		}
		if(myTransform.transform.position.x == lane4)		
		{																
			swipe_control = 0.03f;
			yield return new WaitForSeconds(0.09f);			
			
			swipe_control = -0.03f;
			yield return new WaitForSeconds(0.09f);
			swipe_control = 0;
			Vector3 position = myTransform.transform.position;
			position.x = lane4;
			myTransform.transform.position = position;

			if (Settings.sfx == 1)
			{
				audio.clip = player_wallhit_clip;
				audio.Play();
			}
		}
		else if(myTransform.transform.position.x == lane3)
		
			StartCoroutine(swipe_Set1(lane4));
		
		else if	(myTransform.transform.position.x == lane2)			
			StartCoroutine( swipe_Set1(lane3));	
		
		else if (myTransform.transform.position.x == lane1)
			StartCoroutine( swipe_Set1(lane2));	
		
		else	
			StartCoroutine( swipe_Set2(lane3));	
		

		

        
    
	}
	
	
	
	/// <summary>
	/// Value 1 means right and 2 means left. object.Equals matches only a boxed int, so 1f or 1L
	/// start nothing. The swipe coroutine runs synchronously up to its first yield, so
	/// swipe_control becomes nonzero at once and blocks a second swipe in the same frame.
	/// </summary>
	public virtual void swipe_fun(object value)
	{		
		if (swipe_control != 0)
			return;
		if (object.Equals(value, 1))
			StartCoroutine(swipe_Right());
		else if (object.Equals(value, 2))
			StartCoroutine(swipe_Left());
	}

	public virtual void Update()
	{		
		if (Global.showTutorial)
			return;
		
		// While paused, no movement, input or score update happens.
		if (GameControl.GamePause == true)
		{
			couldBeSwipe = false;		
		}
		else
		{
		moveDirection = new Vector3(swipe_control,  0, speed);
			////////////////KEYBOARD////////////////
			if(Input.GetKeyUp("d"))
				swipe_fun(1);
		
			else if(Input.GetKeyUp("a"))
				swipe_fun(2);
			
			
		if (Input.GetMouseButtonDown(0) && GameControl.GamePause == false && gamePlayActive == true)		
		{
			// Mouse y counts from the bottom, so taps in the top fifth are ignored; with integer
			// math a 1080-pixel screen gives a limit of 864.
			if (Input.mousePosition.y < ((Screen.height*4)/5))
			{
				if (Input.mousePosition.x > Screen.width/2)
				{							
					swipe_fun(1);
					StartCoroutine(ScaleButton(GUI_Right, 0.03f, 0.02f));
					}
				else
					{
					swipe_fun(2);				
					StartCoroutine(ScaleButton(GUI_Left, 0.03f, 0.02f));
					}		
			}
		}
		
		
		moveDirection = transform.TransformDirection(moveDirection);
		//write forward movement
		
		
		myTransform.Translate(moveDirection);		
		// The score is the whole number of units travelled along z, for example z = 12.7 gives 12.
		score = transform.position.z;
		GameControl.score = (int)Mathf.Floor(score);
		
		
		}		
	}
	
	/// <summary>
	/// Crash tumble for a COLLIDER trigger: 50 steps of at least 0.01 s each, rotating and moving
	/// by the loc rates. Those rates are set after the first wait, so the first step uses whatever
	/// the previous crash left behind.
	/// </summary>
	public virtual IEnumerator animate1()
	{			
		ShowIntestitialAd();
		GameControl GameControlScript = GameController1.GetComponent<GameControl>();
		GameControlScript.SetPlayerAlive(false);
		
		myTransform.rigidbody.constraints = RigidbodyConstraints.None;
		GameControl.GamePause = true;
		jet.active = false;
		leftJet.active = false;
		rightJet.active = false;
		int i = 0;
		while(i<50)  
		{     
			i++;
			myTransform.Rotate(locrx*Time.deltaTime,locry*Time.deltaTime ,locrz*Time.deltaTime );
			myTransform.Translate(loctx*Time.deltaTime ,locty*Time.deltaTime ,loctz*Time.deltaTime );
			yield return new WaitForSeconds(0.01f);
			locrz = 80;
			locrx = 50;
			loctz = 0.3f;
		}
		// After a one-second hold, motion stops and GameControl takes over through enable_cs.
		yield return new WaitForSeconds(1);
		
		myTransform.rigidbody.velocity = Vector3.zero;
		GameControlScript.enable_cs();
	}
	
	/// <summary>
	/// Same tumble as animate1 for COLLIDER_S, with a slower forward drift of 0.1 and a shorter
	/// final hold of 0.5 s.
	/// </summary>
	public virtual IEnumerator animate2()
	{			
		ShowIntestitialAd();
		GameControl GameControlScript = GameController1.GetComponent<GameControl>();
		GameControlScript.SetPlayerAlive(false);
		
		myTransform.rigidbody.constraints = RigidbodyConstraints.None;
		GameControl.GamePause = true;
		jet.active = false;
		leftJet.active = false;
		rightJet.active = false;
		int i = 0;
		while(i<50)  
		{     
			i++;
			myTransform.Rotate(locrx*Time.deltaTime,locry*Time.deltaTime ,locrz*Time.deltaTime );
			myTransform.Translate(loctx*Time.deltaTime ,locty*Time.deltaTime ,loctz*Time.deltaTime );
			yield return new WaitForSeconds(0.01f);
			locrz = 80;
			locrx = 50;
			loctz = 0.1f;
		}
		yield return new WaitForSeconds(0.5f);
		
		myTransform.rigidbody.velocity = Vector3.zero;
		GameControlScript.enable_cs();
	}
	
	/// <summary>
	/// Obstacle crash: 100 steps that spin around x at up to 200 degrees per second and lift the
	/// player by 0.001 each step, so the player rises 0.1 in total before enable_cs is called.
	/// </summary>
	public virtual IEnumerator animate3() //turn
	{			
		ShowIntestitialAd();
		GameControl GameControlScript = GameController1.GetComponent<GameControl>();
		GameControlScript.SetPlayerAlive(false);
		
		myTransform.rigidbody.constraints = RigidbodyConstraints.None;
		GameControl.GamePause = true;
		jet.active = false;
		leftJet.active = false;
		rightJet.active = false;
		int i = 0;
		while(i<100)  
		{     
			i++;
			myTransform.Rotate(locrx*Time.deltaTime,locry*Time.deltaTime ,locrz*Time.deltaTime );
			Vector3 localPos = myTransform.localPosition;
			localPos.y = myTransform.localPosition.y + 0.001f;
			myTransform.localPosition = localPos;
			yield return new WaitForSeconds(0.01f);
			locrx = 200;
		}
		
		myTransform.rigidbody.velocity = Vector3.zero;
		GameControlScript.enable_cs();
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{				
		// The explosion is spawned at the first contact point, oriented along its normal, for any
		// non-Road collision, even while paused, because it comes before the pause check.
		ContactPoint contact = collision.contacts[0];
	    Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
	    Vector3 pos = contact.point;     
		if (collision.gameObject.tag != "Road")
			Instantiate(explosionPrefab, pos, rot);
		
		if (GameControl.GamePause == true)
			return;

		if (collision.gameObject.name == "OBSTACLE")
		{   
			gamePlayActive = false;
			// A solid obstacle hit stops the music, while the trigger paths below only pause it.
			mainCamera.GetComponent<AudioSource>().audio.Stop();
			
			if (Settings.sfx == 1)
			{
		    	audio.clip = player_crash_clip;
				audio.Play();
			}
			StartCoroutine(animate3());
		}
	}

	/// <summary>
	/// Hits are matched by object name. The three crash names start their matching tumble, and a
	/// name that matches nothing is ignored.
	/// </summary>
	public virtual void OnTriggerEnter(Collider hit) 
	{			

		if (GameControl.GamePause == true)
			return;
		if (hit.gameObject.name == "COLLIDER")
        {
			mainCamera.GetComponent<AudioSource>().audio.Pause();
			GameControl GameControlScript = GameController1.GetComponent<GameControl>();
			GameControlScript.disable_gameGUI();
        	StartCoroutine(animate1());
        	
			if (Settings.sfx == 1)
			{
				audio.clip = player_trap_clip;
				audio.Play();
			}
		}
		else if (hit.gameObject.name == "COLLIDER_S")
        {
			mainCamera.GetComponent<AudioSource>().audio.Pause();
			GameControl GameControlScript = GameController1.GetComponent<GameControl>();
			GameControlScript.disable_gameGUI();
			StartCoroutine(animate2());			
			if (Settings.sfx == 1)
			{
				audio.clip = player_trap_clip;
				audio.Play();
			}
        }
		
		else if (hit.gameObject.name == "OBSTACLE")
		{   		

			mainCamera.GetComponent<AudioSource>().audio.Pause();
			if (Settings.sfx == 1)
			{
		    	audio.clip = player_crash_clip;
				audio.Play();
			}	

			GameControl GameControlScript = GameController1.GetComponent<GameControl>();
			GameControlScript.disable_gameGUI();
			StartCoroutine(animate3());
						
		}
		//SPEED_MARK
		else if (hit.gameObject.name == "SPEED_MARK" && speed < maxSpeed)
		{
            speed = speed + increaseSpeed;
			if (Settings.sfx == 1)
			{
				audio.clip = speed_boost_clip;
				audio.Play();
		    }		
		}
	}

	// Scale up the texture when pressed
	public virtual IEnumerator ScaleButton (GUITexture guiElement, float scaleFactor, float time)
	{
		Vector3 originalScale = guiElement.transform.localScale;
		Vector3 targetScale = (originalScale) + new Vector3 (scaleFactor, scaleFactor, scaleFactor);
		guiElement.transform.localScale = targetScale;
		yield return new WaitForSeconds(time);
		guiElement.transform.localScale = originalScale;
		
	}
	
	/// <summary>
	/// Counts crashes in the shared GameControl.AdCounter: calls one through four only increment
	/// it, and the fifth resets it to 0 and requests an interstitial ad.
	/// </summary>
	public virtual void ShowIntestitialAd()
	{
		GameControl.AdCounter++;
		if(GameControl.AdCounter == 5)
		{
			GameControl.AdCounter = 0;
			AdMobPlugin.requestInterstitalAd(false);
		}
	}
}
