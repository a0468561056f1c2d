// Stand-in for the Unity engine: the members that the game's scripts, the plug-in stand-ins and the
// player call, plain but working. Positions are world positions; a parent only carries active state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o)
		{
			o.m_Destroyed = true;
			if (o is GameObject)
			{
				Engine.Objects.Remove((GameObject)o);
				foreach (Component c in ((GameObject)o).m_Components) c.m_Destroyed = true;
			}
			if (o is Component) ((Component)o).gameObject.m_Components.Remove((Component)o);
		}

		/// <summary>Clones a GameObject with its components' fields.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original, go = new GameObject(from.name);
			go.tag = from.tag;
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (Component c in from.m_Components)
				if (!(c is Transform)) go.Add(c.Clone());
			return go;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects)
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && go.activeInHierarchy) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> m_Components = new List<Component>();
		bool m_Active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { m_Active = value; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)m_Components.FirstOrDefault(c => c is T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		/// <summary>A component added after its level is built wakes at once.</summary>
		internal Component Add(Component c)
		{
			c.gameObject = this;
			m_Components.Add(c);
			if (!Engine.s_Building) Engine.Wake(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>Calls the method of that name on every component that has one.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in m_Components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool m_Started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.m_Started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		/// <summary>A change on an active object calls OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!Engine.s_Building && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Adds to the Euler angles: exact for a turn about the world's y axis, the one the game makes.</summary>
		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	public enum Space { World, Self }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector4 { }

	/// <summary>Keeps a rotation as Euler angles in degrees, each in [0, 360).</summary>
	public struct Quaternion
	{
		Vector3 m_Euler;

		public static Quaternion identity { get { return new Quaternion(); } }
		public Vector3 eulerAngles { get { return m_Euler; } }

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion q = new Quaternion();
			q.m_Euler = new Vector3(Wrap(x), Wrap(y), Wrap(z));
			return q;
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		static bool Near(float angle)
		{
			angle = Wrap(angle);
			return angle < 1e-3f || angle > 360 - 1e-3f;
		}

		public static bool operator ==(Quaternion a, Quaternion b)
		{
			Vector3 d = a.m_Euler - b.m_Euler;
			return Near(d.x) && Near(d.y) && Near(d.z);
		}
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return 0; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public struct Color32 { }

	public struct Rect { }

	public static class Mathf
	{
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static int Range(int min, int max) { return s_Random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time
	{
		/// <summary>Outlives a level load, as in Unity.</summary>
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Set by the player for one frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public class Camera : Behaviour
	{
		/// <summary>Orthographic, on an 800 x 600 pixel screen, 60 pixels a unit.</summary>
		const float k_Width = 800, k_Height = 600, k_Scale = 60;

		public static Camera main
		{
			get
			{
				GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
				return cameras.Length > 0 ? cameras[0].GetComponent<Camera>() : null;
			}
		}

		void Axes(out Vector3 right, out Vector3 up, out Vector3 forward)
		{
			float x = transform.eulerAngles.x * MathF.PI / 180, y = transform.eulerAngles.y * MathF.PI / 180;
			right = new Vector3(MathF.Cos(y), 0, -MathF.Sin(y));
			up = new Vector3(MathF.Sin(y) * MathF.Sin(x), MathF.Cos(x), MathF.Cos(y) * MathF.Sin(x));
			forward = new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 right, up, forward;
			Axes(out right, out up, out forward);
			return new Ray(transform.position + right * ((point.x - k_Width / 2) / k_Scale) + up * ((point.y - k_Height / 2) / k_Scale), forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 right, up, forward, d = point - transform.position;
			Axes(out right, out up, out forward);
			return new Vector3(k_Width / 2 + Vector3.Dot(d, right) * k_Scale, k_Height / 2 + Vector3.Dot(d, up) * k_Scale, Vector3.Dot(d, forward));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component { }

	/// <summary>A box of this size around the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>Finds the nearest box of an active object that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.Objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i] - go.transform.position[i], d = ray.direction[i], half = box.size[i] / 2;
					if (MathF.Abs(d) < 1e-6f)
					{
						if (MathF.Abs(o) > half) far = -1;
						continue;
					}
					float t1 = (-half - o) / d, t2 = (half - o) / d;
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near > far) continue;
				distance = near;
				hit.collider = box;
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	/// <summary>Blank: a name only.</summary>
	public class Texture : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUISkin : Object { }

	public class ExecuteInEditMode : Attribute { }

	public static class GUILayout
	{
		public static void Label(string text) { Engine.Gui.Add(text); }
		public static bool Button(string text) { Engine.Gui.Add("[" + text + "]"); return Engine.GuiClick == text; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public enum RuntimePlatform { IPhonePlayer, WindowsWebPlayer }

	/// <summary>What would go to the browser is printed on standard output.</summary>
	public static class Application
	{
		public static RuntimePlatform platform;
		public static bool isWebPlayer;

		/// <summary>The level is built at the start of the next frame.</summary>
		public static void LoadLevel(int index) { Engine.PendingLevel = index; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void ExternalEval(string script)
		{
			Console.WriteLine("ExternalEval " + script);
			if (Engine.Page != null) Engine.Page(script);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall {0}({1})", functionName, string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a.ToString())));
		}
	}

	/// <summary>Kept in a plain file, a key and its value a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> Load()
		{
			if (!File.Exists(Engine.PrefsFile)) return new Dictionary<string, string>();
			return File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(Engine.PrefsFile, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
