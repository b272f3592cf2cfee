/*
 * Hides the record banner in Start, then starts a single Fade coroutine on the first Update, which
 * shows the banner and changes its colour 2 s later.
 */
using System.Collections;
using UnityEngine;
public class HighScoreRecord : MonoBehaviour {
	public GameObject RecordTexture;
	// Use this for initialization
	public virtual void Start()
	{
		RecordTexture.active = false;
	}

	bool fadeStarted;

	// Update is called once per frame; Fade starts once
	public virtual void Update()
    {
        if (fadeStarted)
            return;
        // Set before starting Fade, so later frames return at once.
        fadeStarted = true;
        StartCoroutine (Fade());
	}

	public virtual IEnumerator Fade()
	{
	RecordTexture.active = true;	
		yield return new WaitForSeconds(2f);
		Color recordColor = RecordTexture.guiTexture.color;
		recordColor.a = RecordTexture.guiTexture.color.a - (0.5f * (Time.deltaTime));
		RecordTexture.guiTexture.color = recordColor;
	}

    public virtual void Main()
    {

    }


}
