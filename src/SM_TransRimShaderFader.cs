/*
 * Lowers the shader's "_AllPower" value in a straight line each frame, starting from startStr.
 * With the defaults it falls by 6 per second, reaching 0 after a third of a second and then going
 * negative with no clamp.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
{
 public float startStr;
 public float speed;
 private float timeGoes;
 private float currStr;
 
 public SM_TransRimShaderFader ()
 {
  this.startStr = 2;
  this.speed = 3;
 }
 
 public virtual void Update ()
 {
  timeGoes += Time.deltaTime * speed * startStr;
  currStr = startStr - timeGoes;
  renderer.material.SetFloat("_AllPower",currStr);
 }
 
 public virtual void Main ()
 {
 }
}
