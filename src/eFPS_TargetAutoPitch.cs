/*
 * Components join a static list while enabled. Awake replaces the inherited Transform with
 * targetCenter, so code reading Transform sees the center point.
 */
using UnityEngine;
using System.Collections.Generic;
using Lornedor;

[AddComponentMenu("eFPS/Target Auto Pitch")]
public class eFPS_TargetAutoPitch : eFPS_Monobehaviour 
{
  public static List<eFPS_TargetAutoPitch> ActiveTargets = new List<eFPS_TargetAutoPitch>();
  public Transform targetCenter;

  //----------------------- Built-in Methods ---------------------
  void Awake()
  {
    Transform = targetCenter;
  }
 
 void OnEnable()
 {
   ActiveTargets.Add(this);
 }
 
 void OnDisable()
 {
   ActiveTargets.Remove(this);
 }
}
