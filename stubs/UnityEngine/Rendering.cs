// Stand-in for UnityEngine's Camera, Renderer, Material, Mesh, MeshFilter and Light (engine not available here): plain state and the camera's projections; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A view into the scene: projections between world, viewport (0..1) and screen (pixels, origin bottom-left).
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera tagged "MainCamera"; null when there is none.</summary>
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		public float aspect { get { Rect r = pixelRect; return r.height > 0 ? r.width / r.height : 1; } }

		/// <summary>Half the view's height at distance 1 (perspective) or in world units (orthographic).</summary>
		private Vector2 HalfSize (float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfSize(local.z);
			return new Vector3((local.x / half.x + 1) * 0.5f, (local.y / half.y + 1) * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			Vector2 half = HalfSize(position.z);
			Vector3 local = new Vector3((position.x * 2 - 1) * half.x, (position.y * 2 - 1) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
		}

		/// <summary>A ray from the near plane through the screen point: from the eye (perspective) or along forward (orthographic).</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	/// <summary>
	/// Shows an object with materials. material / materials give this renderer its own copies, as the engine does.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] private bool instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					instanced = true;
					sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { sharedMaterials = (Material[])value.Clone(); instanced = true; }
		}

		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	/// <summary>
	/// Shader properties by name; color is "_Color".
	/// </summary>
	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();

		/// <summary>Stand-in only in this form: an empty material with a name.</summary>
		public Material (string name = "Material") { this.name = name; }

		public Material (Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor (string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

		public void SetColor (string propertyName, Color color) { colors[propertyName] = color; }
	}

	/// <summary>
	/// Geometry: vertices and per-vertex colours.
	/// </summary>
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	/// <summary>
	/// Holds a mesh; mesh gives this filter its own copy of the shared one, as the engine does.
	/// </summary>
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] private bool instanced;

		public Mesh mesh
		{
			get
			{
				if (!instanced && sharedMesh != null) sharedMesh = new Mesh { name = sharedMesh.name + " Instance", vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = (Color[])sharedMesh.colors.Clone() };
				instanced = true;
				return sharedMesh;
			}
			set { sharedMesh = value; instanced = true; }
		}
	}

	/// <summary>
	/// A light; nothing is lit.
	/// </summary>
	public sealed class Light : Behaviour
	{
	}
}
