/*
 * Plays footstep sounds while the character is grounded and moving, spaced at least delayTime
 * apart by a timer.
 */
using UnityEngine;

[AddComponentMenu("eFPS/FootStepsAudio")]
public class eFPS_FootStepsAudio : eFPS_Monobehaviour
{
	public eFPS_Controller controller;
	
	public FootStepAudioSource footStepAudioSource;
	
	private bool groundedLastFrame = true;
	
	public float delayTime = 0.3f;

	private Lornedor.Timers.Timer timer = new Lornedor.Timers.Timer();
	
	private void Awake()
	{
		if (controller == null) {
			controller = GetComponent<eFPS_Controller>();
		}
		
		if (controller == null)
		{
			Debug.Log("eFPS_POV: No eFPS_Controller assigned or found", this);
			return;
		}
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (controller == null)
		{
			return;
		}
		
		if (Time.timeScale == 0.0f)
			return;
		
		if (!controller.control.player.control.movementEnabled) {
			return;
		}

		if (footStepAudioSource == null) {
      return;
    }
		
		if (controller.characterController.isGrounded)
		{
			
			// A step needs both actual velocity and movement input, so sliding without input, or
			// pushing against a wall with no resulting motion, stays silent.
			if (controller.characterController.velocity.sqrMagnitude < 0.01f || controller.control.player.control.movementVector == Vector2.zero) {
				return;
			}
			
			// A step plays when the timer has finished or is not running. It also plays on the
			// first grounded frame after being airborne, so landing sounds at once.
			if (timer.done || !groundedLastFrame || !timer.enabled) {

				timer.Begin(delayTime);

				footStepAudioSource.Play();

      }
			
			groundedLastFrame = true;
		}
		else
		{
			// Being airborne marks the next grounded frame as a landing.
			groundedLastFrame = false;
		}
	}
}
