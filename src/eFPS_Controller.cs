/*
 * Moves a first-person character each frame through a CharacterController and keeps its wielded
 * weapons and aim accuracy in step with player input. Update first handles weapons, reload, fire
 * and accuracy, then builds one displacement from three parts: input-driven throttle, external
 * force from AddForce, and fall speed. After the move, any part of that displacement the
 * controller did not achieve is fed back into throttle and external force, so velocity into a wall
 * or ceiling is lost. Weapon choice follows the shared static Weapon.Current and Weapon.Available,
 * and the weaponIndex setter unwields the old index before wielding the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using D2.Inventory.Itemized;
using Lornedor.Timers;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

[AddComponentMenu("eFPS/Controller")]
public class eFPS_Controller : eFPS_Monobehaviour
{
  /// <summary>
  /// Set at the end of each movement pass, before the move, so the ledge check after the move can
  /// compare against it.
  /// </summary>
  private bool _wasGroundedLastFrame = true;

  public CharacterController characterController;
  public eFPS_Control control;
  public eFPS_ControllerProperties properties;
  private Vector3 _externalForce = Vector3.zero;
  private float _fallSpeed;
  private float _lastFallSpeed;
  private float _moveFactor = 1f;
  /// <summary>
  /// Input-driven velocity in world space, grown by input and shrunk by damping every frame.
  /// </summary>
  private Vector3 _throttle = Vector3.zero;
  private bool _compact;
  private float _normalHeight;
  private float _compactHeight;
  private float frameDelta;
  private Vector3 _normalCenter = Vector3.zero;
  private Vector3 _compactCenter = Vector3.zero;

  public Subscription event_Stomp = new Subscription();
  public Subscription event_EarthQuakeStart = new Subscription();
  public Subscription event_EarthQuakeStop = new Subscription();
  public Subscription event_Bomb = new Subscription();
  public List<eFPS_Weapon> activeWeapons = new List<eFPS_Weapon>();
  List<eFPS_Weapon> weapons = new List<eFPS_Weapon>();
  private int _weaponIndex = -1;

  [NonSerialized]
  public float accuracy = 1f;
  public Accuracy weaponAccuracy = new Accuracy();
  public Accuracy movementAccuracy = new Accuracy();
  public Accuracy turningAccuracy = new Accuracy();

  public static int WeaponIndex = -1;

  /// <summary>
  /// Leaves the component inert if either the CharacterController or eFPS_Control is missing:
  /// Update then returns at its null check. Reaching the end needs properties assigned.
  /// </summary>
  private void Awake()
  {
    if (characterController == null) {
      characterController = GetComponent<CharacterController>();
    }
    
    if (characterController == null)
    {
      Debug.Log("eFPS_Controller: No CharacterController assigned or found", this);
      return;
    }
    
    if (control == null) {
      control = GetComponent<eFPS_Control>();
    }
    
    if (control == null)
    {
      Debug.Log("eFPS_Controller: No eFPS_Control assigned or found", this);
      return;
    }
    
    
    Transform = characterController.transform;
    _normalHeight = characterController.height;
    // The capsule center sits at half height, so its bottom stays at the transform origin. For
    // example, height 2 gives center y 1, compact height 1 and compact center y 0.5.
    _normalCenter = new Vector3(0.0f, _normalHeight * 0.5f, 0.0f);
    _compactHeight = _normalHeight * 0.5f;
    _compactCenter = _normalCenter * 0.5f;
    WeaponsInit();
    movementAccuracy.returnRate = properties.accuracyReturnRate;
    movementAccuracy.interpolation = properties.accuracyReturnInterpolation;
  }

  private void Start()
  {
  }

  private void Update()
  {
    if (Time.timeScale == 0.0f)
      return;
    frameDelta = eFPS_Monobehaviour.Delta;
    if (control == null || characterController == null)
      return;
    // AccuracyUpdate runs before movementAccuracy.accuracy is set below, so the combined accuracy
    // uses the movement value from the previous frame.
    WeaponsUpdate();
    ReloadingUpdate();
    FiringUpdate();
    AccuracyUpdate();
    _moveFactor = 1f;
    // Ground speed scales with slope, air speed with airSpeed, and both are then scaled by frame
    // time.
    if (characterController.isGrounded)
    {
      _moveFactor *= GetSlopeMultiplier();
    }
    else
    {
      _moveFactor *= properties.airSpeed;
    }
    _moveFactor *= frameDelta;
    // The 2D input maps x to sideways and y to forward.
    Vector3 finalMovementVector = new Vector3(this.control.player.control.movementVector.x, 0.0f, this.control.player.control.movementVector.y);
    // Full input of 1 with accuracyScale 0.5 gives a movement accuracy of 0.5.
    this.movementAccuracy.accuracy = 1f - Mathf.Max(Mathf.Abs(finalMovementVector.x), Mathf.Abs(finalMovementVector.z)) * properties.accuracyScale;

    _throttle += Transform.TransformDirection(finalMovementVector * (properties.acceleration * 0.1f) * _moveFactor);
    
    Vector3 movementVector = Vector3.zero;
    // Dividing by 1 + damping*dt makes velocity fall off over time. With damping 0.1 and dt 0.02
    // the divisor is 1.002. Upward throttle is damped, but downward throttle is left unchanged.
    float damping = 1f + properties.damping * frameDelta;
    _throttle.x /= damping;
    _throttle.y = _throttle.y>0f ? _throttle.y / damping : _throttle.y;
    _throttle.z /= damping;
    // Components under 0.0001 are snapped to zero so damping does not leave endless tiny drift.
    _throttle.x = Mathf.Abs(_throttle.x) < 0.0001f ? 0f : _throttle.x;
    _throttle.y = Mathf.Abs(_throttle.y) < 0.0001f ? 0f : _throttle.y;
    _throttle.z = Mathf.Abs(_throttle.z) < 0.0001f ? 0f : _throttle.z;
    

    #region apply external forces
    
    float forceDamping = 1f + properties.forceDamping * frameDelta;
    _externalForce /= forceDamping;
    #endregion

    // On the ground and not rising, fall speed is reset to one frame's worth of gravity so the
    // capsule keeps pressing into the floor. In the air it builds up. With gravity -9.81 and
    // modifier 0.2, each step is -0.003924 scaled by dt.
    if (characterController.isGrounded && _fallSpeed <= 0f)
      _fallSpeed = Physics.gravity.y * (properties.gravityModifier * 0.002f);
    else
      _fallSpeed += Physics.gravity.y * (properties.gravityModifier * 0.002f) * frameDelta;
    _wasGroundedLastFrame = characterController.isGrounded;
    _lastFallSpeed = _fallSpeed;
    movementVector += _externalForce * frameDelta;
    movementVector += _throttle * frameDelta;
    movementVector.y += _fallSpeed * frameDelta;
    float stepAmount = 0f;
    // When grounded and not moving up, the move is pushed down by at least stepOffset, or by the
    // horizontal distance if larger, so the character stays on slopes and stairs.
    if (characterController.isGrounded && _throttle.y < 0.001f)
    {
      stepAmount = Mathf.Max(characterController.stepOffset, new Vector3(movementVector.x, 0.0f, movementVector.z).magnitude);
      movementVector -= stepAmount * Vector3.up;
    }
    // The expected position is recorded before the move so that any shortfall after the move can
    // be measured.
    Vector3 previousPos = Vector3.Scale(Transform.localPosition + movementVector, new Vector3(1f, 0.0f, 1f));
    float expectedY = Transform.localPosition.y + movementVector.y;
    
    movementVector.x = float.IsNaN(movementVector.x) ? 0.0f : movementVector.x;
    movementVector.y = float.IsNaN(movementVector.y) ? 0.0f : movementVector.y;
    movementVector.z = float.IsNaN(movementVector.z) ? 0.0f : movementVector.z;
    characterController.Move(movementVector);
    // If the push-down carried the character off a ledge it was standing on, the push is undone so
    // it does not snap downward.
    if (stepAmount != 0f && !characterController.isGrounded && (_wasGroundedLastFrame && !characterController.isGrounded))
      characterController.Move(stepAmount * Vector3.up);
    Vector3 pos = Vector3.Scale(Transform.localPosition, new Vector3(1f, 0.0f, 1f));
    float actualY = Transform.localPosition.y;
    // The difference between actual and expected horizontal position is the motion blocked by
    // collisions. It is removed from the velocities.
    if (previousPos != pos)
      AbsorbHorisontalForce(pos - previousPos);
    // If the character ended up lower than expected while moving up, for example after hitting a
    // ceiling, the upward velocity is reduced.
    if (expectedY > actualY)
    {
      if (_externalForce.y > 0f || _throttle.y > 0f)
        AbsorbUpForce(actualY - expectedY);
    }
    // The early returns skip the resize when the height already matches. They are safe because
    // resizing is the last step of Update.
    if (_compact)
    {
      if (characterController.height == _compactHeight)
        return;
      characterController.height = _compactHeight;
      characterController.center = _compactCenter;
    }
    else
    {
      if (characterController.height == _normalHeight)
        return;
      characterController.height = _normalHeight;
      characterController.center = _normalCenter;
    }
  }

  /// <summary>
  /// Clears the shared static weapon state so later controllers start without leftover entries.
  /// </summary>
  private void OnDestroy() {
    Weapon.Available.Clear();
    Weapon.Current = null;
  }

  /// <summary>
  /// 1.4142135 is √2. Going up a 45° slope, normalized y is about 0.707, giving 0.5, then ×1.2 =
  /// 0.6 when slopeSpeedUp is 1. Going down gives 1.5, then 1/1.5×1.2 = 0.8 when slopeSpeedDown is
  /// 1, otherwise 1.5×slopeSpeedDown. Results within 0.01 of 1 count as flat.
  /// </summary>
  protected float GetSlopeMultiplier()
  {
    float multiplier = 1f - this.characterController.velocity.normalized.y / 1.4142135f;
    if (Mathf.Abs(1f - multiplier) < 0.01f)
    {
      multiplier = 1f;
    }
    else if (multiplier > 1f)
    {
      if (this.properties.slopeSpeedDown == 1f)
      {
        multiplier = 1f / multiplier;
        multiplier *= 1.2f;
      }
      else
      {
        multiplier *= this.properties.slopeSpeedDown;
      }
    }
    else if (this.properties.slopeSpeedUp == 1f)
    {
      multiplier *= 1.2f;
    }
    else
    {
      multiplier *= this.properties.slopeSpeedUp;
    }
    return multiplier;
  }

  /// <summary>
  /// The blocked displacement, scaled up by wallBounce, is split between external force and
  /// throttle in proportion to their horizontal squared speeds. It is divided by frame time to turn
  /// it into velocity. When both are zero, nothing changes.
  /// </summary>
  private void AbsorbHorisontalForce(Vector3 impact)
  {
    impact *= 1.0f + properties.wallBounce;
    float magnituteA = Vector3.Scale(_externalForce, new Vector3(1.0f, 0.0f, 1.0f)).sqrMagnitude;
    float magnituteB = Vector3.Scale(_throttle, new Vector3(1.0f, 0.0f, 1.0f)).sqrMagnitude;
    float magnitudeSum = magnituteA + magnituteB;
    if (magnitudeSum == 0f)
      return;
    magnituteA /= magnitudeSum;
    magnituteB /= magnitudeSum;
    _externalForce.x += impact.x * magnituteA / frameDelta;
    _externalForce.z += impact.z * magnituteA / frameDelta;
    _throttle.x += impact.x * magnituteB / frameDelta;
    _throttle.z += impact.z * magnituteB / frameDelta;
  }

  /// <summary>
  /// The upward shortfall (a negative number) is split between the two vertical velocities in
  /// proportion to their y values.
  /// </summary>
  private void AbsorbUpForce(float impact)
  {
    float magnituteA = _externalForce.y;
    float magnituteB = _throttle.y;
    float magnitudeSum = magnituteA + magnituteB;
    magnituteA /= magnitudeSum;
    magnituteB /= magnitudeSum;
    _externalForce.y += impact * magnituteA / frameDelta;
    _throttle.y += impact * magnituteB / frameDelta;
  }

  /// <summary>
  /// Clears all stored velocity so that the next Update starts from rest.
  /// </summary>
  public void Stop()
  {
    characterController.Move(Vector3.zero);
    _throttle = Vector3.zero;
    _externalForce = Vector3.zero;
    _fallSpeed = 0f;
  }

  /// <summary>
  /// Forces build up here and fade each frame according to forceDamping.
  /// </summary>
  public void AddForce(Vector3 force)
  {
    _externalForce += force;
  }

  public void AddForce(float x, float y, float z)
  {
    AddForce(new Vector3(x, y, z));
  }

  private void ApplyForce(Vector3 force)
  {
    _externalForce += force;
  }

  /// <summary>
  /// These methods only publish events; any effect comes from the subscribers.
  /// </summary>
  public void DoStomp(float force)
  {
    event_Stomp.Publish(force);
  }

  public void DoEarthQuake(EarthQuake earthQuake)
  {
    event_EarthQuakeStart.Publish(earthQuake);
  }

  public void DoEarthQuake(float duration)
  {
    event_EarthQuakeStart.Publish(new EarthQuake(duration));
  }

  public void StopEarthQuake()
  {
    event_EarthQuakeStop.Publish();
  }

  public void DoBomb(float force)
  {
    event_Bomb.Publish(new Bomb(force));
  }

  public void DoBomb(Bomb bomb)
  {
    event_Bomb.Publish(bomb);
  }

  /// <summary>
  /// Setting the same value does nothing. Every weapon sharing the index is wielded and added to
  /// activeWeapons, so one index can drive several weapons.
  /// </summary>
  public int weaponIndex {
    get {
      return _weaponIndex;
    }
    set {
      if (_weaponIndex == value) {
        return;
      }
      WeaponsUnwield();
      _weaponIndex = value;
      WeaponsWield();
    }
  }

  void WeaponsInit() {
    weapons = new List<eFPS_Weapon>(eFPS_Weapon.AquireChildren(this));
  }

  void WeaponsUnwield() {

    // -1 means no weapon is selected.
    if (weaponIndex == -1)
      return;

    foreach (eFPS_Weapon weapon in weapons) {
      if (weapon.index != weaponIndex)
        continue;
      weapon.UnWield();
      activeWeapons.Remove(weapon);
    }

  }

  void WeaponsWield() {

    if (weaponIndex == -1)
      return;

    foreach (eFPS_Weapon weapon in weapons) {

      if (weapon.index != weaponIndex)
        continue;

      weapon.Wield();
      if (!activeWeapons.Contains(weapon)) {
        activeWeapons.Add(weapon);
      }
    }

  }

  /// <summary>
  /// Turning weapons off selects -1, which unwields the current weapons. A Current that is no
  /// longer available is dropped, and the first available weapon is used instead.
  /// </summary>
  void WeaponsUpdate() {

    if (!control.player.control.weaponsEnabled) {
      weaponIndex = -1;
      return;
    }

    if (Weapon.Current != null &&
        !Weapon.Available.Contains(Weapon.Current)) {
      Weapon.Current = null;
    }

    if (Weapon.Current == null && Weapon.Available.Count > 0) {
      Weapon.Current = Weapon.Available[0];
    }

    weaponIndex = Weapon.Current != null ? Weapon.Current.index : -1;
  }

  void ReloadingUpdate() {

    if (!control.player.control.reloadEnabled)
      return;

    if (!control.player.control.reload)
      return;

    // Reload is a one-shot request and is cleared here. Fire below is not cleared, so every active
    // weapon's Fire is called on each frame it stays set.
    control.player.control.reload = false;

    foreach (eFPS_Weapon activeWeapon in activeWeapons) {
      activeWeapon.Reload();
    }

  }

  void FiringUpdate() {

    if (!control.player.control.fireEnabled)
      return;

    if (!control.player.control.fire)
      return;  

    foreach (eFPS_Weapon activeWeapon in activeWeapons) {
      activeWeapon.Fire();
    }

  }

  void AccuracyUpdate() {
    weaponAccuracy.Update();
    movementAccuracy.Update();
    turningAccuracy.Update();
    // The three accuracies multiply together. For example, 1 × 0.5 × 0.8 = 0.4.
    accuracy = weaponAccuracy.accuracy * movementAccuracy.accuracy * turningAccuracy.accuracy;
  }

}
