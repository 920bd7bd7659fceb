/*
 * Keeps shared control state for players by string key. State combines per-instance flags with
 * static global flags and controlEnabled, and Player holds a key and the State it reads. FindState
 * and FindPlayer return one instance per key from static tables, so all components asking for a
 * key share it. Awake binds this component to the player named by defaultPlayerKey.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("eFPS/Control")]
public class eFPS_Control : eFPS_Monobehaviour
{
	public class State
	{
		/// <summary>
		/// Global switches shared by every State; each capability getter ANDs one of them with the
		/// instance flag. Zoom, crouch, jump and run start false, so those report disabled until
		/// they are set true here.
		/// </summary>
		public static bool cMovementEnabled = true;
		public static bool cLookEnabled = true;
		public static bool cFireEnabled = true;
		public static bool cReloadEnabled = true;
		public static bool cZoomEnabled;
		public static bool cCrouchEnabled;
		public static bool cJumpEnabled;
		public static bool cRunEnabled;
		public static bool cCursorEnabled = true;
		public static bool cWeaponsEnabled = true;
		public static bool cViewEnabled = true;

		public string key;

		public bool _fire;
		public bool _reload;
		public bool zoom;
		public bool crouch;
		public bool jump;
		public bool run;
		public int weaponCycleDirection;
		public int weaponDesired;

		private Vector2 _movementVector = Vector2.zero;
		private bool _movementEnabled = true;
		
		private Vector2 _lookVector = Vector2.zero;
		private bool _lookEnabled = true;
		
		private bool _fireEnabled = true;
		private bool _reloadEnabled = true;
		
		private bool _zoomEnabled = true;
		private bool _crouchEnabled = true;
		private bool _jumpEnabled = true;
		private bool _runEnabled = true;
		
		private bool _cursorEnabled = true;
		private bool _weaponsEnabled = true;
		private bool _viewEnabled = true;

		/// <summary>
		/// Defaults to false, so a new State reports every capability disabled except cursor and
		/// view.
		/// </summary>
		private bool _controlEnabled;

		public bool controlEnabled
		{
			set
			{
				Debug.Log("Control (" + key + ":" + _controlEnabled + " -> " + value);
				
				_controlEnabled = value;
			}
			get
			{
				return _controlEnabled;
			}
		}

		public Vector2 movementVector
		{
			set
			{
				_movementVector = movementEnabled ? value : Vector2.zero;
			}
			get
			{
				// Masking on read as well means a vector stored while enabled is hidden during a
				// disable and returns once re-enabled.
				return movementEnabled ? _movementVector : Vector2.zero;
			}
		}

		public bool movementEnabled
		{
			set
			{
				_movementEnabled = value;
			}

			get
			{
				return _movementEnabled && cMovementEnabled && controlEnabled;
			}
		}

		public Vector2 lookVector
		{
			set
			{
				_lookVector = lookEnabled ? value : Vector2.zero;
			}
			get
			{
				return lookEnabled ? _lookVector : Vector2.zero;
			}
		}

		public bool lookEnabled
		{
			set
			{
				_lookEnabled = value;
			}
			get
			{
				return _lookEnabled && cLookEnabled && controlEnabled;
			}
		}

		public bool fire
		{
			set
			{
				_fire = fireEnabled ? value : false;
			}
			get
			{
				// Clearing _fire here means a held fire does not resume after fire is re-enabled,
				// whereas reload keeps its stored value.
				if(!fireEnabled)
					_fire = false;
				
				return fireEnabled ? _fire : false;
			}
		}

		public bool fireEnabled
		{
			set
			{
				_fireEnabled = value;
			}
			get
			{
				return _fireEnabled && cFireEnabled && controlEnabled;
			}
		}

		public bool reload
		{
			set
			{
				_reload = reloadEnabled ? value : false;

			}
			get
			{
				return reloadEnabled ? _reload : false;
			}

		}

		public bool reloadEnabled
		{
			set
			{
				_reloadEnabled = value;
			}

			get
			{
				return _reloadEnabled && cReloadEnabled && controlEnabled;
			}
		}

		public bool zoomEnabled
		{
			set
			{
				_zoomEnabled = value;
			}
			
			get
			{
				return _zoomEnabled && cZoomEnabled && controlEnabled;
			}
		}
		
		public bool crouchEnabled
		{
			set
			{
				_crouchEnabled = value;
			}
			
			get
			{
				return _crouchEnabled && cCrouchEnabled && controlEnabled;
			}
		}
		
		public bool jumpEnabled
		{
			set
			{
				_jumpEnabled = value;
			}
			
			get
			{
				return _jumpEnabled && cJumpEnabled && controlEnabled;
			}
		}
		
		public bool runEnabled
		{
			set
			{
				_runEnabled = value;
			}
			
			get
			{
				return _runEnabled && cRunEnabled && controlEnabled;
			}
		}

		public bool cursorEnabled
		{
			set
			{
				_cursorEnabled = value;
			}
			get
			{
				// With control disabled the cursor is always reported on; with control enabled,
				// both flags must allow it.
				return controlEnabled ? _cursorEnabled && cCursorEnabled : true;
			}
		}
		
		public bool weaponsEnabled
		{
			set
			{
				_weaponsEnabled = value;
			}
			
			get
			{
				return _weaponsEnabled && cWeaponsEnabled && controlEnabled;
			}
		}
		
		public bool viewEnabled
		{
			set
			{
				_viewEnabled = value;
			}
			
			get
			{
				// View ignores controlEnabled, unlike the other capabilities.
				return _viewEnabled && cViewEnabled;
			}
		}

		public State(string key)
		{
			this.key = key;
		}

		public State()
		{
			key = "None";
		}
	}

	public class Player
	{
		public string key;

		/// <summary>
		/// A fresh unkeyed State that is not in the table; eFPS_ControlAssignment replaces it with
		/// the shared "Default" state.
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

	public string defaultPlayerKey = "Player1";

	private static Dictionary<string, State> _StateTable = new Dictionary<string, State>();
	private static Dictionary<string, Player> _PlayerTable = new Dictionary<string, Player>();

	public static State FindState(string key)
	{
		// Get-or-create: the first call for a key adds it, and a null key makes Dictionary throw
		// ArgumentNullException.
		if(!_StateTable.ContainsKey(key))
			_StateTable.Add(key, new State(key));

		return _StateTable[key];
	}

	public static Player FindPlayer(string key)
	{
		if(!_PlayerTable.ContainsKey(key))
			_PlayerTable.Add(key, new Player(key));

		return _PlayerTable[key];
	}

	[System.NonSerialized]
	public Player player = new Player();

	void Awake()
	{
		// Replaces the field's placeholder with the shared Player, so changes to its control reach
		// every component on that key.
		player = FindPlayer(defaultPlayerKey);
	}
}
