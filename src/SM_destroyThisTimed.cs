/*
 * Destroys its own GameObject destroyTime seconds after Start, 2 seconds by default.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
 public float destroyTime;
 
 public SM_destroyThisTimed ()
 {
  this.destroyTime = 2;
 }
 
 public virtual void Start ()
 {
  UnityEngine.Object.Destroy(gameObject,destroyTime);
 }
 
 public virtual void Update ()
 {
 }
 
 public virtual void Main ()
 {
 }
}
