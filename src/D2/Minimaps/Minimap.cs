/*
 * Minimap support. Camera follows a target at a fixed world offset. Minimap is a static entry
 * point: it uses a cached instance, otherwise one found in the scene, otherwise a new one, and it
 * keeps a minimap Room for each dungeon room added. Each Room takes the position and size of its
 * dungeon room's collider bounds. It colours its materials active or inactive and turns inactive
 * when a completion event arrives while its room is the current one. Clear destroys all minimap
 * rooms.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace D2.Minimaps
{
    [AddComponentMenu("D2/Minimaps/Camera")]
	public class Camera : Lornedor.eMonobehaviour
	{
		public Transform target = null;
		Vector3 positionOffset = Vector3.zero;
		
		void Awake()
		{
			eMonobehaviour_Awake();
			// Needs either an assigned target or a parent; the parent is then dropped, so the
			// camera no longer follows the parent's rotation.
			if(target == null)		target = Transform.parent;
			Transform.parent = null;

            // The world offset at startup is kept for the camera's lifetime.
            positionOffset = Transform.position - target.position;
		}
		
		void Start()
		{
		}

		void Update()
		{
			// Only translation follows the target; its rotation is ignored.
			Transform.position = target.position + positionOffset;
		}
	}

    [AddComponentMenu("D2/Minimaps/Camera")]
    public class Minimap : MonoBehaviour
    {
        static Minimap      _Instance   = null;
        /// <summary>
        /// Never returns null: a cached, found or newly created Minimap is used in that order.
        /// </summary>
        protected static Minimap Instance
        {
            get
            {
                if(_Instance == null)
                {
                    _Instance = FindObjectOfType(typeof(Minimap)) as Minimap;
                }
                if(_Instance == null)
                {
                    _Instance = new GameObject("Minimap").AddComponent<Minimap>();
                }
                return _Instance;
            }
        }

        Transform           cTransform  = null;
        List<Room>          rooms       = new List<Room>();
        
        public static void Add(Lornedor.Dungeons.Random.Room room)
        {
            Instance._Add(room);
        }
        /// <summary>
        /// Each dungeon room gets its own instance of the room prefab, parented under the minimap.
        /// </summary>
        void _Add(Lornedor.Dungeons.Random.Room room)
        {    
            Room minimapRoom = Room.Create(room);
            rooms.Add(minimapRoom);
            minimapRoom.transform.parent = transform;
        }
        
        public static void Clear()
        {
            Instance._Clear();
        }
        void _Clear()
        {
            // Destroys the minimap objects, not the dungeon rooms, and empties the list so they
            // are not destroyed twice.
            foreach(Room room in rooms)
            {
                Destroy(room.gameObject);
            }
            rooms.Clear();
        }
        
        void Awake()
        {
            cTransform  = transform;
        }
        
        void Start()
        {
        }
        
        void OnDestroy()
        {
            // Clearing the static field makes the next access search or create again.
            if(_Instance == this)   _Instance = null;
        }
    }

    [AddComponentMenu("D2/Minimaps/Room")]
    public class Room : MonoBehaviour
    {
        static Room         _Prefab     = null;
        static string       _PrefabPath = "Minimap/Rooms";
        /// <summary>
        /// Loads every Room under the resources path and takes the first. The result is cached only
        /// once found, so each call repeats the load until a prefab exists.
        /// </summary>
        protected static Room Prefab
        {
            get
            {
                if(_Prefab != null)         return _Prefab;

                Room[] prefabs = Resources.LoadAll(_PrefabPath, typeof(Room)).Cast<Room>().ToArray();
                _Prefab = (prefabs.Length > 0) ? prefabs[0] : null;

                return _Prefab;
            }
        }
        public static Room Create(Lornedor.Dungeons.Random.Room room)
        {            
            // Setting room on the copy places and sizes it and registers for completion events.
            Room memberRoom = Instantiate(Prefab) as Room;
            memberRoom.room = room;
            return memberRoom;
        }
        
        Lornedor.Dungeons.Random.Room    _room           = null;
        List<Material>                  materials       = new List<Material>();
        public Color                    colorActive     = Color.white;
        public Color                    colorInactive   = Color.white;
        
        void Awake()
        {
            // Renderer.materials returns this object's own material copies, so recolouring one
            // minimap room leaves the others alone.
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in renderers)
            {
                foreach(Material material in renderer.materials)
                {
                    if(material != null)    materials.Add(material);
                }
            }
        }
        
        void OnDestroy()
        {
            // Stops a destroyed room from receiving completion events.
            Unsubscribe(_room);
        }
        
        /// <summary>
        /// Writes colorActive or colorInactive to every collected material.
        /// </summary>
        bool active
        {
            set
            {
                foreach(Material material in materials)
                {
                    material.color = value ? colorActive : colorInactive;
                }
            }
        }
        /// <summary>
        /// The event is shared by all minimap rooms, so each receives every completion; only the
        /// one for the current dungeon room dims.
        /// </summary>
        public void ClearedDelegate()
        {
            if(Lornedor.Dungeons.Random.Room.Current != _room)
                return;
            
            active = false;
        }
        
        public Lornedor.Dungeons.Random.Room room
        {
            set
            {
                // Removing the handler first keeps repeated assignment from registering it twice.
                // A null value leaves the previous room in place.
                Unsubscribe(value);
                if(value == null)               return;
                _room = value;
                Subscribe(_room);
                
                transform.position = value.collider.bounds.center;
                // The scale equals the bounds size in world units.
                transform.localScale = value.collider.bounds.size;
                
                // Connector and cap rooms start dimmed; all other types start lit.
                active = (_room.type == Lornedor.Dungeons.Random.Room.Type.Connector
                               || _room.type == Lornedor.Dungeons.Random.Room.Type.Cap) ? false : true;
            }
        }
        
        void Subscribe(Lornedor.Dungeons.Random.Room room)
        {
            // Registers on the shared static event; the room argument plays no part beyond the
            // null check.
            Lornedor.Dungeons.Random.Room.Event_Complete.Subscribe(ClearedDelegate);
            if(room == null)                return;
        }
        void Unsubscribe(Lornedor.Dungeons.Random.Room room)
        {
            Lornedor.Dungeons.Random.Room.Event_Complete.Unsubscribe(ClearedDelegate);
            if(room == null)                return;
        }
    }
}
