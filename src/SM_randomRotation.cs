/*
 * Rotates the object once at start by a random angle between minus and plus the maximum on each
 * axis. The X and Z maxima default to 0, so only Y varies, by up to 360 degrees either way.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_randomRotation : MonoBehaviour
{
 public float rotationMaxX;
 public float rotationMaxY;
 public float rotationMaxZ;
 
 public SM_randomRotation ()
 {
  this.rotationMaxY = 360;
 }
 
 public virtual void Start ()
 {
  float rX = UnityEngine.Random.Range(-rotationMaxX,rotationMaxX);
  float rY = UnityEngine.Random.Range(-rotationMaxY,rotationMaxY);
  float rZ = UnityEngine.Random.Range(-rotationMaxZ,rotationMaxZ);
  transform.Rotate(rX,rY,rZ);
 }
 
 public virtual void Main ()
 {
 }
}
