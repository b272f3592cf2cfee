/*
 * Scrolls the main texture of one material slot by adding speed times elapsed time to each offset
 * every frame. By default it moves 0.5 units per second vertically and doesn't move horizontally.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SM_UVScroller : MonoBehaviour
{
 public int targetMaterialSlot;
 public float speedY;
 public float speedX;
 private float timeWentX;
 private float timeWentY;
 
 public SM_UVScroller ()
 {
  this.speedY = 0.5f;
 }
 
 public virtual void Start ()
 {
 }
 
 public virtual void Update ()
 {
  timeWentY += Time.deltaTime * speedY;
  timeWentX += Time.deltaTime * speedX;
  renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex",new Vector2(timeWentX,timeWentY));
 }
 
 public virtual void Main ()
 {
 }
}
