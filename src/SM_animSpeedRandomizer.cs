/*
 * Sets the default animation clip's speed once at start to a random value between minSpeed and
 * maxSpeed, 0.7 to 1.5 by default.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour
{
 public float minSpeed;
 public float maxSpeed;
 
 public SM_animSpeedRandomizer ()
 {
  this.minSpeed = 0.7f;
  this.maxSpeed = 1.5f;
 }
 
 public virtual void Start ()
 {
  animation[animation.clip.name].speed = UnityEngine.Random.Range(minSpeed,maxSpeed);
 }
 
 public virtual void Main ()
 {
 }
}
