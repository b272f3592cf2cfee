/*
 * Sets the same random scale on all three axes once at start, between minScale and maxScale (1 to
 * 2 by default). This replaces the object's existing scale.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_randomScale : MonoBehaviour
{
 public float minScale;
 public float maxScale;
 
 public SM_randomScale ()
 {
  this.minScale = 1;
  this.maxScale = 2;
 }
 
 public virtual void Start ()
 {
  float randomizedScale = UnityEngine.Random.Range(minScale,maxScale);
  transform.localScale = new Vector3(randomizedScale,randomizedScale,randomizedScale);
 }
 
 public virtual void Update ()
 {
 }
 
 public virtual void Main ()
 {
 }
}
