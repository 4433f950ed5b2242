// Stand-in for the Unity engine's built-in components and assets (physics, camera, audio, animation,
// rendering, GUI elements), which can't be had here. Nothing is simulated, played or drawn: each keeps
// the state the game's code sets, so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps mass, kinematic and sleep state, and the forces given to it (no simulation).</summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic;
		bool _sleeping;
		/// <summary>Stand-in record: each force given to AddForceAtPosition, and where.</summary>
		public List<KeyValuePair<Vector3, Vector3>> forces = new List<KeyValuePair<Vector3, Vector3>>();

		internal override void OnCloned () { forces = new List<KeyValuePair<Vector3, Vector3>>(); }
		public void Sleep () { _sleeping = true; }
		public void WakeUp () { _sleeping = false; }
		public bool IsSleeping () { return _sleeping; }

		public void AddForceAtPosition (Vector3 force, Vector3 position)
		{
			_sleeping = false;
			forces.Add(new KeyValuePair<Vector3, Vector3>(force, position));
		}

		/// <summary>The closest point of the collider's box (in world space); the body's position
		/// without a box.</summary>
		public Vector3 ClosestPointOnBounds (Vector3 position)
		{
			BoxCollider box = collider as BoxCollider;
			if (!box) return transform.position;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(box.center + Vector3.Scale(corner, box.size));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}
	}

	public class Collider : Component {}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		float _aspect = -1;

		/// <summary>Width over height; the screen's unless set.</summary>
		public float aspect
		{
			get { return _aspect > 0 ? _aspect : (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

		/// <summary>The enabled camera tagged "MainCamera" on an active scene object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>A perspective projection onto Screen.width x Screen.height; z is the depth.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (v.x / (v.z * half * aspect) + 1) * 0.5f * Screen.width;
			float y = (v.y / (v.z * half) + 1) * 0.5f * Screen.height;
			return new Vector3(x, y, v.z);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; the asset gives it.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; time = 0; }
		public void Stop () { isPlaying = false; }
	}

	public class AnimationState
	{
		/// <summary>Seconds; the clip gives it.</summary>
		public float length = 1;
		public float speed = 1;
		public float time;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		/// <summary>The clip Play() plays.</summary>
		public string clip = "";
		/// <summary>Stand-in record: the clip played last, or "" for none.</summary>
		public string playing = "";

		internal override void OnCloned () { _states = new Dictionary<string, AnimationState>(_states); }

		public AnimationState this[string name]
		{
			get
			{
				if (!_states.TryGetValue(name, out AnimationState s)) _states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying { get { return playing != ""; } }
		public bool IsPlaying (string name) { return playing == name; }
		public bool Play () { return Play(clip); }
		public bool Play (string name) { playing = name; return true; }
		public void CrossFade (string name, float fadeLength) { playing = name; }
		public void Stop () { playing = ""; }
	}

	public class Mesh : Object
	{
		Vector2[] _uv = new Vector2[0];
		/// <summary>A copy on read, as the engine gives.</summary>
		public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour {}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Texture : Object {}

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material () {}
		public Material (Material source) { name = source.name; color = source.color; shader = source.shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[] { new Material() };
		bool _instanced;

		internal override void OnCloned () { _instanced = false; }

		/// <summary>This renderer's own copies of its materials, made on first use, as the engine does.</summary>
		public Material[] materials
		{
			get
			{
				if (!_instanced)
				{
					_instanced = true;
					sharedMaterials = System.Array.ConvertAll(sharedMaterials, m => new Material(m));
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { _instanced = true; sharedMaterials = (Material[])value.Clone(); }
		}

		public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
	}
}
