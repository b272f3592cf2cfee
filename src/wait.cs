/*
 * Starts analytics, shows the game splash, and loads levelname after three seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class wait : MonoBehaviour {
	public string levelname;
	public GUITexture TTSplash;
	public GUITexture gameSplash;

	public virtual void Awake () {
	}

	public virtual IEnumerator Start () {
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false,false);
		gameSplash.active = true;
		// Start is a coroutine, so this pause doesn't freeze frames.
		yield return new WaitForSeconds(3);
		Application.LoadLevel(this.levelname);
	}

	public virtual void Main () {
	}
}
