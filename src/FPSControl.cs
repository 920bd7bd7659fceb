/*
 * Holds one input state per named style in a static table, shared by every caller that looks up
 * the same key. Input sources write through the setters, and readers go through gated properties.
 * Current picks the touch style on iPhone and Android and the physical style elsewhere, unless an
 * override style is set. While any GameObject sits in BlockingBehaviours, or isActive is set
 * false, the getters report zero or false. Setters keep storing values meanwhile, and those values
 * reappear once the block is lifted.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSControl 
{
	public enum ControlType
	{
		None,
			Movement,
			Look,
			Fire,
			Reload,
			zoom,
			Crouch,
			Jump,
			Run,
			NextWeapon,
			PrevWeapon
	}
	
	private static Dictionary<string, FPSControl> _Table = new Dictionary<string, FPSControl>();
	private static FPSControl _Current = null;
	private static string OverrideStyle = string.Empty;
	
	/// <summary>
	/// Shared by all instances, so one entry blocks every style at once.
	/// </summary>
	public static List<GameObject> BlockingBehaviours = new List<GameObject>();
		

	/// <summary>
	/// These public fields bypass the isActive gate; read the matching properties to honour
	/// blocking.
	/// </summary>
	public bool _fire;
	public bool _reload;
	public bool _zoom;
	public bool _crouch;
	public bool _jump;
	public bool _run;
	public bool _cursorLock;
	/// <summary>
	/// weaponCycle, weaponSet, isDigital and isPanLook have no gated property.
	/// </summary>
	public int weaponCycle = 0;
	public int weaponSet = 0;
	public bool isDigital = false;
	public bool isPanLook = false;

	
	private bool  _isActive = true;
	private Vector2 _movementVector = Vector2.zero;
	public Vector2 _lookVector = Vector2.zero;
	

	public static FPSControl Find(string key)
	{
		// The first lookup of a key creates its instance, so any two Find calls with the same key
		// share state; a null key makes the dictionary throw.
		if(!_Table.ContainsKey(key))
			_Table.Add(key, new FPSControl());
		
		return _Table[key];
	}
	
	public static FPSControl Current
	{
		get {
			if(_Current == null)
				_Current = Find(DefaultStyle);
			
			return _Current;
		}
		set {
			// Setting null makes the next get fall back to the default style again.
			_Current = value;
		}
	}
	
	private static string DefaultStyle
	{
		get {
			if(OverrideStyle.Length > 0)
				return OverrideStyle;
			
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				return "touch";
			
			return "physical";
		}
	}
	
		
	/*========================================*
	 *              FPSControl                *
	 *========================*===============*
	 *   EXTENDED PROPERTIES  *    FIELDS    *
	 *========================*===============*
	 * isActive               | _isActive    *
	 * movementVector         | _movementVectr
	 * lookVector             | _lookVector  *
	 * fire                   | _fire        *
	 * reload                 | _reload      *
	 * zoom                   | _zoom        *
	 * crouch                 | _crouch      *
	 * jump                   | _jump        *
	 * run                    | _run         *
	 * cursorLock             | _cursorLock  *
	 *========================*===============*/

	
	public bool isActive {
		get {
			if(BlockingBehaviours.Count > 0) return false;
			return _isActive;
		}
		set { 
			_isActive = value;
		}
	}
	
	public Vector2 movementVector {
		get {
			if(!isActive) return Vector2.zero;
			return _movementVector;
		}
		set {
			_movementVector = value;
		}
	}
	
	public Vector2 lookVector
	{
		get {
			if(!isActive) return Vector2.zero;
			return _lookVector;
		}
		set {
			_lookVector = value;
		}
	}
	
	public bool fire {
		get {
			if(!isActive) return false;
			return _fire;
		}
		set {
			_fire = value;
		}
	}
	
	public bool reload
	{
		get {
			if(!isActive) return false;
			return _reload;
		}
		
		set {
			_reload = value;
		}
	}
	
	public bool zoom {
		get {
			if(!isActive) return false;
			return _zoom;
		}
		set {
			_zoom = value;
		}
	}
	
	public bool crouch {
		get {
			if(!isActive) return false;
			return _crouch;
		}
		set {
			_crouch = value;
		}
	}
	
	public bool jump {
		get {
			if(!isActive) return false;
			return _jump;
		}
		set {
			_jump = value;
		}
	}
	
	public bool run {
		get {
			if(!isActive) return false;
			return _run;
		}
		set {
			_run = value;
		}
	}
	
	public bool cursorLock {
		get {
			if(!isActive) return false;
			return _cursorLock;
		}
		set {
			_cursorLock = value;
		}
	}
}
