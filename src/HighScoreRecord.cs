using System.Collections;
using UnityEngine;
public class HighScoreRecord : MonoBehaviour {
	public GameObject RecordTexture;
	// Use this for initialization
	public virtual void Start()
	{
		RecordTexture.active = false;
	}

	// Update is called once per frame
	public virtual void Update()
    {
        StartCoroutine (Fade());
	}

	public virtual IEnumerator Fade()
	{
	RecordTexture.active = true;	
		yield return new WaitForSeconds(2f);
		Color recordColor = RecordTexture.guiTexture.color;
		recordColor.a = RecordTexture.guiTexture.color.a - (0.5f / (Time.deltaTime));
		RecordTexture.guiTexture.color = recordColor;
	}

    public virtual void Main()
    {

    }


}
