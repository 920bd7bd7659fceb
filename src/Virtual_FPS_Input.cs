/*
 * Gives each named virtual axis and button one shared object, so several input sources can write
 * the same controls. Virtual_FPS_Input.Init looks up the FPS controls into static fields, then
 * creates a keyboard, joystick and touch component for any that is missing from the scene. Each
 * source enables itself only while VirtualInput.CurrentMedium matches its own medium, and checks
 * again whenever Event_MediumChanged publishes. Readers see the same objects that the enabled
 * source writes each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class VirtualInput
{		
	/// <summary>
	/// Keeps the raw value and applies scale on read; for example, a raw value of 0.5 with scale 2
	/// reads as 1.
	/// </summary>
	public class VirtualAxis
	{
		private float _value = 0;
		public float value { get { return _value * scale; } set { _value = value; } }
		public float scale = 1;
	}
	
	/// <summary>
	/// Tracks the held state plus whether the latest write changed it, so valueDown or valueUp is
	/// true only after the write that flipped the state.
	/// </summary>
	public class VirtualButton
	{
		private bool _value = false;
		// A value that indicates changing state.
		private bool _frame = false;
		public bool value 
		{
			get
			{
				return _value;
			}
			set
			{
				// Writing the same value again clears the edge flag, so a source that writes every
				// frame keeps valueDown true for exactly one frame: false then true sets it, and a
				// second true clears it.
				if (_value == value)
				{
					// No need to fire an action frame if value did not change.
					_frame = false;
					return;
				}
				
				_frame = true;
				_value = value;
			}
		}
		
		public bool valueUp { get { return _frame && !_value; } }
		public bool valueDown { get { return _frame && _value; } }
	}
	
	/// <summary>
	/// Entries are keyed by string hash, created on first lookup and never removed here, so every
	/// caller asking for the same name gets the same object.
	/// </summary>
	static Dictionary<int, VirtualAxis> AxisTable = new Dictionary<int, VirtualAxis>();
	static Dictionary<int, VirtualButton> ButtonTable = new Dictionary<int, VirtualButton>();
	
	public enum Medium
	{
		KeyboardMouse = 0,
		Touch = 1,
		Joystick = 2
	}
	
	public static Subscription Event_MediumChanged = new Subscription();
	
	static Medium _CurrentMedium = Medium.KeyboardMouse;

	/// <summary>
	/// Names whose hashes are equal share one table entry.
	/// </summary>
	public static int StringToHash(string txt)
	{
		return txt.GetHashCode();
	}
		
	public static VirtualAxis FindAxis(string key)
	{
		return FindAxis(StringToHash(key));
	}
	
	public static VirtualAxis FindAxis(int key)
	{
		// The entry is created on demand, so lookups never fail, and a misspelt name just gets a
		// new, unconnected axis.
		if (!AxisTable.ContainsKey(key)) AxisTable.Add(key, new VirtualAxis());
		return AxisTable[key];
	}
	
	public static VirtualButton FindButton(string key)
	{
		return FindButton(StringToHash(key));
	}
	
	public static VirtualButton FindButton(int key)
	{
		if (!ButtonTable.ContainsKey(key)) ButtonTable.Add(key, new VirtualButton());
		return ButtonTable[key];
	}
	
	public static Medium CurrentMedium
	{
		get
		{
			return _CurrentMedium;
		}
		set
		{
			// Publishes only on a real change, so setting the same medium again triggers no
			// recheck.
			if (_CurrentMedium == value) return;
			
			_CurrentMedium = value;
			Event_MediumChanged.Publish();
		}
	}
}

public abstract class Virtual_FPS_Input : MonoBehaviour
{
	public static VirtualInput.VirtualAxis MoveAxisX = null;
	public static VirtualInput.VirtualAxis MoveAxisY;
	public static VirtualInput.VirtualAxis LookAxisX;
	public static VirtualInput.VirtualAxis LookAxisY;
	public static VirtualInput.VirtualButton ReloadButton;
	public static VirtualInput.VirtualButton FireButton;
	public static VirtualInput.VirtualButton PauseButton;
	public static VirtualInput.VirtualButton WeaponNext;
	public static VirtualInput.VirtualButton WeaponPrev;
	
	/// <summary>
	/// This must run before any source's Update, because those Updates dereference the static
	/// fields, which stay null until this lookup.
	/// </summary>
	public static void Init()
	{
		Debug.Log("Virtual_FPS_Input");
		
		MoveAxisX = VirtualInput.FindAxis("MoveX");
		MoveAxisY = VirtualInput.FindAxis("MoveY");
		LookAxisX = VirtualInput.FindAxis("LookX");
		LookAxisY = VirtualInput.FindAxis("LookY");
		ReloadButton = VirtualInput.FindButton("Reload");
		FireButton = VirtualInput.FindButton("Fire");
		PauseButton = VirtualInput.FindButton("Pause");
		WeaponNext = VirtualInput.FindButton("WeaponNext");
		WeaponPrev = VirtualInput.FindButton("WeaponPrev");
		
		// A source is created only if none exists in the scene, so calling Init again does not add
		// duplicates.
		if (FindObjectOfType(typeof(Virtual_FPS_Keyboard)) == null) new GameObject("Virtual Keybord Input").AddComponent<Virtual_FPS_Keyboard>();
		if (FindObjectOfType(typeof(Virtual_FPS_Joystick)) == null) new GameObject("Virtual Joystick Input").AddComponent<Virtual_FPS_Joystick>();
		if (FindObjectOfType(typeof(Virtual_FPS_Touch)) == null) new GameObject("Virtual Touch Input").AddComponent<Virtual_FPS_Touch>();
	}
	
	protected abstract VirtualInput.Medium medium { get; }
	
	protected void Subscribe()
	{
		VirtualInput.Event_MediumChanged.Subscribe (Delegate_MediumChanged);
	}
	
	protected void Unsubscribe()
	{
		VirtualInput.Event_MediumChanged.Unsubscribe (Delegate_MediumChanged);
	}
	
	void OnDestroy()
	{
		Unsubscribe();
	}
	
	public void Delegate_MediumChanged()
	{
		MediumCheck();
	}
	
	// Called by subclass in start
	protected void MediumCheck()
	{
		// Disabling the component stops its Update, so only sources matching the current medium
		// write the shared controls; they stay subscribed while disabled, so a later medium change
		// can enable them again.
		enabled = VirtualInput.CurrentMedium == medium;
	}
}
