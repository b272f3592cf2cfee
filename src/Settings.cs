/*
 * Loads the music and sound-effect settings from PlayerPrefs, where 1 plays and 2 stops this
 * object's AudioSource. It also copies the camera's z into RoadController.cameraZ at Awake and
 * every frame.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class Settings : MonoBehaviour {
	
	private Transform myTransform; //Our Camera


	public static int bg_music;
	public static int sfx;
	
	// Use this for initialization
	void  Awake (){

		myTransform = transform;
		bg_music = GET_BG_MUSIC();
		sfx = GET_SFX();
		
		if(bg_music == 2){
			audio.Stop();
		}
		
		RoadController.cameraZ = myTransform.localPosition.z;
	}
	
	void  Start (){
		if(GET_BG_MUSIC() == 1){
			audio.Play();
		}
	}

	void Update(){
		RoadController.cameraZ = myTransform.localPosition.z;
	}
	
	public void  SET_BG_MUSIC ( object value  ){
		 Debug.Log("Called set bgmusic with value " + value);
		 PlayerPrefs.SetInt("BG_MUSIC", ((int)value));
		 bg_music = ((int)value);
	}
	
	/// <summary>
	/// A stored 0, which is also what GetInt returns for a missing key, is replaced by 1, so music
	/// defaults to on.
	/// </summary>
	public int  GET_BG_MUSIC (){
		if(PlayerPrefs.GetInt("BG_MUSIC") == 0){
			PlayerPrefs.SetInt("BG_MUSIC", 1);
		}
		return PlayerPrefs.GetInt("BG_MUSIC");
	}
	
	public void  SET_SFX ( object value  ){
		 Debug.Log("Called set sfx with value " + value);
		 sfx = ((int)value);
		 PlayerPrefs.SetInt("SFX", ((int)value));
	}
	
	/// <summary>
	/// Same default as GET_BG_MUSIC: a stored 0 becomes 1.
	/// </summary>
	public int  GET_SFX (){
		if(PlayerPrefs.GetInt("SFX") == 0){
			PlayerPrefs.SetInt("SFX", 1);
		}
		return PlayerPrefs.GetInt("SFX");
	}
}
