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
		tutorialId = (int)0;
		delay = (int)0;
		if(Global.showTutorial){
			frame1.active = true;
			return;
		}
		frame1.active = false;
		((UnityEngine.Component)((UnityEngine.Component)this).transform).active = false;
	}
	
	public void  Update (){
		if(!Global.showTutorial){
			return;
		}
		if(Input.GetMouseButtonDown((int)0)){ PlayAudioClip();
			tutorialId++;
			changeTutorial();
			delay = (int)3;
		}
		if(delay > (int)0){
			delay -= Time.deltaTime;
		}
		if(((UnityEngine.Input.touches)).Length > 0){
			if(delay < (int)0){
				if(((UnityEngine.Input.touches)[(int)0].phase) == TouchPhase.Ended){
					tutorialId++;
					changeTutorial();
				}
			}
		}
	}
	
	public void  changeTutorial (){
		if(Global.showTutorial == true){
			if(tutorialId == (int)1){
				frame1.active = false;
				frame2.active = true;
				return;
			}
			if(tutorialId == (int)2){
				frame2.active = false;
				Global.showTutorial = false;
			}
		}
	}
	
	public void  PlayAudioClip (){
		if(my_script.GET_SFX() == (int)1){
			((AudioSource)(gameControl.GetComponent(typeof(AudioSource)))).audio.Play();
		}
	}

	
}
