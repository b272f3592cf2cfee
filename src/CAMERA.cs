using UnityEngine;

// Place the script in the Camera-Control group in the component menu

[AddComponentMenu("Camera-Control/Smooth Follow")]

public class CAMERA : MonoBehaviour {

	// The target we are following
	public Transform target;
	
	// The distance in the x-z plane to the target
	public float distance = 2.0f;
	// the height we want the camera to be above the target
	public float height = 1.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    Transform myTransform;

    private float startDistance;
    private float startHeight;
    private float startHeightDamping;
    private float startRotationDamping;

    public virtual void Awake()
    {
       
        myTransform = transform;

       
        startDistance = distance;
        startHeight = height;
        startHeightDamping = heightDamping;
        startRotationDamping = rotationDamping;
    }

    public virtual void Start()
    {
        myTransform = transform;
        startDistance = distance;
        startHeight = height;
        startHeightDamping = heightDamping;
        startRotationDamping = rotationDamping;
    }

    public virtual void Reset_Camera()
    {
        distance = startDistance;
        height = startHeight;
        heightDamping = startHeightDamping;
        rotationDamping = startRotationDamping;
    }

    public virtual void LateUpdate()
	{
		if(!target)
			return;
		
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		myTransform.position = target.position;
		myTransform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		myTransform.position = new Vector3(myTransform.position.x,currentHeight,myTransform.position.z);
		
		// Always look at the target
		myTransform.LookAt (target);
	}

    public virtual void Main()
    {

    }


}
