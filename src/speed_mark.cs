/*
 * Writes a log message when either handler gets a collider tagged PLAYER; it does nothing else.
 */
using System;
using UnityEngine;

[System.Serializable]
public class speed_mark : MonoBehaviour
{
 public virtual void Update ()
 {
 }
 
 public virtual void  OnTriggerEnter ( Collider  other  ){
  if (other.tag=="PLAYER")
   Debug.Log("triggered with the speed mark");
 }
 
 public virtual void  OnCollisionEnter ( Collision  col  ){
  if (col.gameObject.tag=="PLAYER")
   Debug.Log("collided with the triggered object");
 }
 
 public virtual void Main ()
 {
 }
}
