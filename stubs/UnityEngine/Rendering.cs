// Stand-in for UnityEngine's rendering types (materials, meshes, textures, camera, renderers, effects): they keep the state the game reads back; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Named properties kept in dictionaries; a property exists once it was set.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		internal Renderer owner;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName); }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : default(Color); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float f) ? f : 0f; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero; } set { offsets["_MainTex"] = value; } }
		public Vector2 mainTextureScale { get { return scales.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.one; } set { scales["_MainTex"] = value; } }
	}

	public class Texture : Object
	{
		public int width;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; }
	}

	public class RenderTexture : Texture
	{
		public int antiAliasing = 1;
		public bool isPowerOfTwo, useMipMap;
		public RenderTexture(int width, int height, int depth) { this.width = width; }
	}

	public class AudioClip : Object { }

	/// <summary>Shader globals only (kept, readable back).</summary>
	public static class Shader
	{
		public static int globalMaximumLOD = int.MaxValue;
		static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
		static Shader() { Engine.Resetting += () => { globalMaximumLOD = int.MaxValue; globalFloats.Clear(); }; }
		public static void SetGlobalFloat(string propertyName, float value) { globalFloats[propertyName] = value; }
		public static float GetGlobalFloat(string propertyName) { return globalFloats.TryGetValue(propertyName, out float f) ? f : 0f; }
	}

	/// <summary>Vertex data arrays (never null; empty by default) with combining and recalculation.</summary>
	public class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] uv1 = new Vector2[0], uv22 = new Vector2[0];
		Vector4[] tan = new Vector4[0];
		Color32[] col = new Color32[0];
		BoneWeight[] bw = new BoneWeight[0];
		Matrix4x4[] bp = new Matrix4x4[0];
		int[] tri = new int[0];

		public Bounds bounds;

		public Vector3[] vertices { get { return v; } set { v = value ?? new Vector3[0]; } }
		public Vector3[] normals { get { return n; } set { n = value ?? new Vector3[0]; } }
		public Vector2[] uv { get { return uv1; } set { uv1 = value ?? new Vector2[0]; } }
		public Vector2[] uv2 { get { return uv22; } set { uv22 = value ?? new Vector2[0]; } }
		public Vector4[] tangents { get { return tan; } set { tan = value ?? new Vector4[0]; } }
		public Color32[] colors32 { get { return col; } set { col = value ?? new Color32[0]; } }
		public BoneWeight[] boneWeights { get { return bw; } set { bw = value ?? new BoneWeight[0]; } }
		public Matrix4x4[] bindposes { get { return bp; } set { bp = value ?? new Matrix4x4[0]; } }
		/// <summary>Setting the triangles recalculates the bounds, as in Unity.</summary>
		public int[] triangles { get { return tri; } set { tri = value ?? new int[0]; RecalculateBounds(); } }
		public int vertexCount { get { return v.Length; } }

		public void RecalculateBounds()
		{
			if (v.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(v[0], Vector3.zero);
			foreach (var p in v) b.Encapsulate(p);
			bounds = b;
		}

		/// <summary>Each vertex gets the normalized sum of its triangles' area-weighted normals.</summary>
		public void RecalculateNormals()
		{
			var sum = new Vector3[v.Length];
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], face = Vector3.Cross(v[tri[i + 1]] - a, v[tri[i + 2]] - a);
				for (int k = 0; k < 3; k++) sum[tri[i + k]] += face;
			}
			for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
			n = sum;
		}

		/// <summary>Appends the meshes into this one, vertices moved by each transform and indices offset.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			var parts = combine.Where(c => c.mesh != null).ToArray();
			var indices = new List<int>();
			int offset = 0;
			foreach (var c in parts)
			{
				indices.AddRange(c.mesh.tri.Select(i => i + offset));
				offset += c.mesh.vertexCount;
			}
			v = Join(parts, m => m.v, (p, t) => t.MultiplyPoint3x4(p));
			n = Join(parts, m => m.n, (d, t) => t.MultiplyVector(d).normalized);
			tan = Join(parts, m => m.tan, (d, t) => { Vector3 r = t.MultiplyVector(new Vector3(d.x, d.y, d.z)).normalized; return new Vector4(r.x, r.y, r.z, d.w); });
			uv1 = Join(parts, m => m.uv1, (a, t) => a);
			uv22 = Join(parts, m => m.uv22, (a, t) => a);
			col = Join(parts, m => m.col, (a, t) => a);
			tri = indices.ToArray();
			RecalculateBounds();
		}

		// A channel present in any part is kept; parts without it get default values.
		static T[] Join<T>(CombineInstance[] parts, Func<Mesh, T[]> channel, Func<T, Matrix4x4, T> map)
		{
			if (!parts.Any(c => channel(c.mesh).Length > 0)) return new T[0];
			var result = new List<T>();
			foreach (var c in parts)
			{
				T[] a = channel(c.mesh);
				for (int i = 0; i < c.mesh.vertexCount; i++) result.Add(i < a.Length ? map(a[i], c.transform) : default(T));
			}
			return result.ToArray();
		}

		public void UploadMeshData(bool markNoLogerReadable) { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { var a = sharedMaterials; if (a.Length == 0) a = new Material[1]; a[0] = value; m_Materials = a; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); } }

		/// <summary>First read gives this renderer its own copy of the shared material, as Unity does.</summary>
		public Material material { get { return Own(0); } set { sharedMaterial = value; } }
		Material Own(int i)
		{
			if (i >= m_Materials.Length || m_Materials[i] == null) return null;
			if (m_Materials[i].owner != this)
			{
				var a = sharedMaterials; // a copied renderer may share the array with its original
				a[i] = new Material(a[i]) { name = a[i].name + " (Instance)", owner = this };
				m_Materials = a;
			}
			return m_Materials[i];
		}

		/// <summary>World box of the MeshFilter's mesh on this object, else a unit box at the position.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter != null ? filter.sharedMesh : null;
				if (mesh == null) return new Bounds(transform.position, Vector3.one);
				Matrix4x4 world = transform.localToWorldMatrix;
				Bounds local = mesh.bounds, result = new Bounds(world.MultiplyPoint3x4(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					result.Encapsulate(world.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return result;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float depth, fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		/// <summary>First enabled camera on an active object tagged "MainCamera", else null.</summary>
		public static Camera main
		{
			get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
		}
		public float aspect { get { return Screen.width * rect.width / Math.Max(1f, Screen.height * rect.height); } }

		/// <summary>Pixels from the bottom left of the screen; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			if (h == 0f) h = 1e-6f;
			float nx = p.x / (h * aspect), ny = p.y / h;
			return new Vector3((rect.x + (nx + 1f) / 2f * rect.width) * Screen.width, (rect.y + (ny + 1f) / 2f * rect.height) * Screen.height, p.z);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far planes, normals pointing inside.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			float tv = (float)Math.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2f), th = tv * camera.aspect;
			float hv = camera.orthographicSize, hh = hv * camera.aspect;
			Func<Vector3, float, float, Plane> side = (axis, tan, half) => camera.orthographic ? new Plane(axis, p - axis * half) : new Plane(axis + f * tan, p);
			return new[] { side(r, th, hh), side(-r, th, hh), side(u, tv, hv), side(-u, tv, hv), new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane) };
		}

		/// <summary>True unless the box lies wholly on the negative side of some plane.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var pl in planes)
			{
				Vector3 n = pl.normal, e = bounds.extents;
				if (pl.GetDistanceToPoint(bounds.center) + Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z < 0f) return false;
			}
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public void Play() { }
		public void Stop() { }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	/// <summary>States are made on first use of a name.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState(); return s; } }
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public void Play() { }
		public void Stop() { }
	}

	/// <summary>Keeps the gizmo state; draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Immediate-mode GUI without a screen: the buttons of the last OnGUI pass are listed, and one the host pressed answers true once.</summary>
	public static class GUILayout
	{
		static string pressed;
		/// <summary>The texts of the buttons drawn by the last OnGUI pass.</summary>
		public static readonly List<string> buttons = new List<string>();

		public static void BeginArea(Rect screenRect) { }
		public static bool Button(string text)
		{
			buttons.Add(text);
			if (text != pressed) return false;
			pressed = null;
			return true;
		}
		public static void EndArea() { }

		/// <summary>Host: a tap on the button with this text, seen by the next OnGUI pass.</summary>
		public static void Press(string text) { pressed = text; }

		/// <summary>Runs an OnGUI pass; a press no button took is dropped.</summary>
		internal static void Pass(Action draw)
		{
			buttons.Clear();
			draw();
			pressed = null;
		}
	}
}
