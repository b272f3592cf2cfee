/*
 * Picks one clip from animList at random at start and plays it at a random speed between minSpeed
 * and maxSpeed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_animRandomizer : MonoBehaviour
{
 public AnimationClip[] animList;
 public AnimationClip actualAnim;
 public float minSpeed;
 public float maxSpeed;
 
 public SM_animRandomizer ()
 {
  this.minSpeed = 0.7f;
  this.maxSpeed = 1.5f;
 }
 
 public virtual void Start ()
 {
  // If animList is empty, the index is 0 and the lookup on the next line throws.
  int animIndex = UnityEngine.Random.Range(0,animList.Length);
  actualAnim = animList[animIndex];
  animation.Play(actualAnim.name);
  animation[actualAnim.name].speed = UnityEngine.Random.Range(minSpeed,maxSpeed);
 }
 
 public virtual void Main ()
 {
 }
}
