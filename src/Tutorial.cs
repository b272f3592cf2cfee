/*
 * Shows a two-frame tutorial while Global.showTutorial is set, with each click or ended touch
 * raising tutorialId. changeTutorial swaps frame1 for frame2 at step 1, then hides frame2 and
 * clears the flag at step 2. When the flag is off, Start hides the object instead.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour {

	public int tutorialId;
	public GameObject frame1;
	public GameObject frame2;
	public float delay;
	public GameObject gameControl;
	public Settings my_script;
		
	public void  Start (){
		frame2.active = false;
		tutorialId = 0;
		delay = 0;
		if(Global.showTutorial){
			frame1.active = true;
			return;
		}
		frame1.active = false;
		transform.active = false;
	}
	
	public void  Update (){
		if(!Global.showTutorial){
			return;
		}
		if(Input.GetMouseButtonDown(0)){ PlayAudioClip();
			tutorialId++;
			changeTutorial();
			delay = 3;
		}
		// Touches advance only once delay is below zero, more than 3 seconds after a click; delay
		// starts at 0, so no touch counts before the first click.
		if(delay > 0){
			delay -= Time.deltaTime;
		}
		if(Input.touches.Length > 0){
			if(delay < 0){
				if(Input.touches[0].phase == TouchPhase.Ended){
					tutorialId++;
					changeTutorial();
				}
			}
		}
	}
	
	public void  changeTutorial (){
		if(Global.showTutorial == true){
			if(tutorialId == 1){
				frame1.active = false;
				frame2.active = true;
				return;
			}
			if(tutorialId == 2){
				frame2.active = false;
				Global.showTutorial = false;
			}
		}
	}
	
	public void  PlayAudioClip (){
		if(my_script.GET_SFX() == 1){
			gameControl.GetComponent<AudioSource>().Play();
		}
	}

	
}
