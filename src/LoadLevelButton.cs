/*
 * Loads the scene named by levelname when this object's GUI texture is tapped, or when the object
 * is clicked.
 */
using UnityEngine;
public class LoadLevelButton : MonoBehaviour {
	public Texture2D selected_texture;
	public Texture2D normal_texture;

	public string levelname;

	public virtual void Awake()
	{
    }

	public virtual void Start()
	{
    }

	public virtual void Update()
	{
        // Needs exactly one finger at TouchPhase.Began and an enabled texture; OnMouseDown handles
        // mouse clicks separately.
        if ((Input.touchCount == 1))
        {

            Touch touch = (Input.touches[0]);
           
            if (((touch.phase) == TouchPhase.Began))
                if ((guiTexture.HitTest(touch.position) && guiTexture.enabled))
                {
                    Debug.Log(("u touched " + gameObject.name));
                    Application.LoadLevel(levelname);
                }
		}
	}

	public virtual void OnMouseDown()
	{
        Debug.Log(("u touched " + gameObject.name));
        Application.LoadLevel(levelname);
    }

    public virtual void Main()
    {

    }


}
