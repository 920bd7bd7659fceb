/*
 * Holds shared input state in two static tables keyed by string, so components that ask for the
 * same key share one State or Player object. Input components write into a State and game code
 * reads it. Each State decides whether an action is allowed by combining three things: a
 * per-instance flag, a static flag that applies to every State, and controlEnabled. Entries are
 * created on first lookup and never removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class vp_Control : MonoBehaviour
{

	public string defaultPlayerKey = "Player1";

	[System.NonSerialized]
	public Player player = new Player();

	/// <summary>
	/// These are static, so they outlive scenes and are shared by every vp_Control and input
	/// component.
	/// </summary>
	static Dictionary<string, State> _StateTable = new Dictionary<string, State>();
	static Dictionary<string, Player> _PlayerTable = new Dictionary<string, Player>();

	/// <summary>
	/// Any key is accepted; a new key creates a new State with that key.
	/// </summary>
	public static State FindState(string key)
	{
		if (!_StateTable.ContainsKey(key)) {
			_StateTable.Add(key, new State(key));
		}

		return _StateTable[key];
	}
	public static Player FindPlayer(string key)
	{
		if (!_PlayerTable.ContainsKey(key)) {
			_PlayerTable.Add(key, new Player(key));
		}

		return _PlayerTable[key];
	}

	void Awake()
	{
		// Replaces the placeholder Player with the shared one, so every vp_Control with the same
		// key sees the same Player.
		player = FindPlayer(defaultPlayerKey);
	}

	public class State
	{
		/// <summary>
		/// Zoom, crouch, jump and run default to false here, so their enabled getters return false
		/// on every State until these are set to true.
		/// </summary>
		public static bool cZoomEnabled;
		public static bool cCrouchEnabled;
		public static bool cJumpEnabled;
		public static bool cRunEnabled;
		public static bool cMovementEnabled = true;
		public static bool cLookEnabled = true;
		public static bool cFireEnabled = true;
		public static bool cReloadEnabled = true;
		public static bool cCursorEnabled = true;
		public static bool cWeaponsEnabled = true;
		public static bool cViewEnabled = true;

		public string key;

		public bool controlEnabled {
			get { return _controlEnabled; }
			set {
				// Every assignment is logged, even when the value does not change.
				Debug.Log("Control (" + key + ":" + _controlEnabled + " -> " + value);
				_controlEnabled = value;
			}
		}

		bool _controlEnabled = true;


		public Vector2 movementVector = Vector2.zero;

		public bool movementEnabled {
			// All three must be true; for example, turning controlEnabled off disables movement
			// even when both movement flags are on.
			get { return (_movementEnabled && cMovementEnabled && controlEnabled); }
			set { _movementEnabled = value; }
		}

		bool _movementEnabled = true;

		public Vector2 lookVector = Vector2.zero;

		public bool lookEnabled {
			get { return (_lookEnabled && cLookEnabled && controlEnabled); }
			set { _lookEnabled = value; }
		}

		bool _lookEnabled = true;

		public bool fire = false;

		public bool fireEnabled {
			get { return (_fireEnabled && cFireEnabled && controlEnabled); }
			set { _fireEnabled = value; }
		}

		bool _fireEnabled = true;

		public bool reload = false;

		public bool reloadEnabled {
			get { return (_reloadEnabled && cReloadEnabled && controlEnabled); }
			set { _reloadEnabled = value; }
		}

		bool _reloadEnabled = true;

		public bool zoom = false;

		public bool zoomEnabled {
			get { return (_zoomEnabled && cZoomEnabled && controlEnabled); }
			set { _zoomEnabled = value; }
		}

		bool _zoomEnabled = true;

		public bool crouch = false;

		public bool crouchEnabled {
			get { return (_crouchEnabled && cCrouchEnabled && controlEnabled); }
			set { _crouchEnabled = value; }
		}

		bool _crouchEnabled = true;

		public bool jump = false;

		public bool jumpEnabled {
			get { return (_jumpEnabled && cJumpEnabled && controlEnabled); }
			set { _jumpEnabled = value; }
		}

		bool _jumpEnabled = true;

		public bool run = false;

		public bool runEnabled {
			get { return (_runEnabled && cRunEnabled && controlEnabled); }
			set { _runEnabled = value; }
		}

		bool _runEnabled = true;

		public bool cursorEnabled {
			// The sense is inverted: whenever control is disabled, the cursor counts as enabled,
			// whatever the two cursor flags say.
			get { return (!controlEnabled || (_cursorEnabled && cCursorEnabled)); }
			set { _cursorEnabled = value; }
		}

		bool _cursorEnabled = true;

		public bool weaponsEnabled {
			get { return (_weaponsEnabled && cWeaponsEnabled && controlEnabled); }
			set { _weaponsEnabled = value; }
		}

		bool _weaponsEnabled = true;

		public int weaponCycleDirection;
		public int weaponDesired;

		public bool viewEnabled {
			// The only gate that ignores controlEnabled.
			get { return (_viewEnabled && cViewEnabled); }
			set { _viewEnabled = value; }
		}

		bool _viewEnabled = true;

		public State(string key)
		{
			this.key = key;
		}

		public State()
		{
			this.key = "None";
		}


	}

	public class Player
	{
		public string key;

		/// <summary>
		/// A fresh State keyed "None", not taken from the shared table, so input components do not
		/// share it.
		/// </summary>
		public State control = new State();

		public Player()
		{

		}

		public Player(string key)
		{
			this.key = key;
		}
	}
}
