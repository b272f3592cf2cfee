/*
 * Awake caches the transform that Update reads every frame; when the shared reset flag is set or
 * the object trails the camera, Destroytheobject destroys everything under it.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObject : MonoBehaviour
{
    private Transform myTransform;
    // Use this for initialization 
    public virtual void Awake()
    {
        myTransform = transform;
    }

    public virtual void Destroytheobject()
    {
        // The result includes this object's own Transform, and skips inactive children.
        Component[] componentsInChildren = myTransform.GetComponentsInChildren(typeof(Transform));
        foreach (Component child in componentsInChildren)
            Component.Destroy(child.gameObject);
        Component.Destroy(gameObject);
    }

    public virtual void Update()
    {
        // Reset wins over distance; otherwise, with cameraZ 10, a local z of 7.9 is destroyed and
        // 8 stays.
        if (GameControl.reset)
            Destroytheobject();
        else if (myTransform.localPosition.z < RoadController.cameraZ - 2)
            Destroytheobject();
    }

    public virtual void Main()
    {

    }
}
