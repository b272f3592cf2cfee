/*
 * Spins the object each frame at the given speeds in degrees per second on each axis, 90 around X
 * by default. Multiplying by deltaTime keeps the turn rate the same at any frame rate.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_rotateThis : MonoBehaviour
{
 public float rotationSpeedX;
 public float rotationSpeedY;
 public float rotationSpeedZ;
 private Vector3 rotationVector;
 
 public SM_rotateThis ()
 {
  this.rotationSpeedX = 90;
  this.rotationVector = new Vector3(rotationSpeedX,rotationSpeedY,rotationSpeedZ);
 }
 
 public virtual void Update ()
 {
  transform.Rotate(new Vector3(rotationSpeedX,rotationSpeedY,rotationSpeedZ) * Time.deltaTime);
 }
 
 public virtual void Main ()
 {
 }
}
