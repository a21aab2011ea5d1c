// Stand-in for the Unity engine, with only the members called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Equality here is exact, field by field; Unity's Vector3 == also counts vectors within about
	/// 1e-5 as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero => default;
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDistance) => (to - from).magnitude <= maxDistance ? to : from + (to - from) * (maxDistance / (to - from).magnitude);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 zero => default;
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Quaternion { public static Quaternion identity => default; }

	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new(1, 0, 0, 1);
		public static Color white => new(1, 1, 1, 1);
	}

	public static class Mathf { public static int RoundToInt(float f) => (int)Math.Round(f); }

	public static class Random {
		static System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time { public static float deltaTime; }

	// A file in the working folder; a key's last line holds its value.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static string[] Line(string key) => File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).LastOrDefault(p => p[0] == key) : null;
		public static bool HasKey(string key) => Line(key) != null;
		public static string GetString(string key) => Line(key)?[1] ?? "";
		public static void SetString(string key, string value) => File.AppendAllText(file, key + "\t" + value + "\n");
		public static void DeleteAll() => File.Delete(file);
	}

	public class Object {
		public string name;

		public static T Instantiate<T>(T original, Transform parent) where T : Object => Spawn(original, parent, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Spawn(original, null, position);
		// Applied at the end of the frame.
		public static void Destroy(Object obj) => FrameLoop.destroyed.Add((GameObject)obj);

		static T Spawn<T>(T original, Transform parent, Vector3? position) where T : Object {
			Dictionary<Object, Object> copies = new();
			GameObject copy = Copy(original as GameObject, copies);
			copy.transform.parent = parent;
			copy.transform.localPosition = position ?? copy.transform.localPosition;
			List<Component> components = copies.Values.OfType<Component>().ToList();
			// References inside the copy, its children's parents too, point at the copy.
			foreach (Component c in components)
				foreach (FieldInfo f in c.GetType().GetFields())
					if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object target)) f.SetValue(c, target);
			// Awake runs for every copied component, even on an inactive copy; Unity runs it only
			// for active objects.
			foreach (Component c in components) FrameLoop.Call(c, "Awake");
			return copy as T;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			GameObject copy = (GameObject)original.MemberwiseClone();
			copies[original] = copy;
			copy.components = new();
			FrameLoop.objects.Add(copy);
			foreach (Component c in original.components) {
				// The clone is shallow, so lists stay shared with the original, while Unity's
				// Instantiate copies them.
				Component d = (Component)c.MemberwiseClone();
				d.gameObject = copy;
				copy.components.Add(d);
				copies[c] = d;
			}
			foreach (Transform child in original.transform) Copy(child.gameObject, copies);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new();

		public GameObject(string name = "GameObject", params Type[] types) {
			this.name = name;
			FrameLoop.objects.Add(this);
			if (!types.Contains(typeof(RectTransform))) AddComponent(typeof(Transform));
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		// Active and in the scene, as its parents are.
		internal bool live => activeSelf && FrameLoop.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.live);

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Public lists start empty, as Unity's serializer leaves them.
			foreach (FieldInfo f in type.GetFields())
				if (typeof(IList).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			if (live) FrameLoop.Call(c, "Awake");
			return c;
		}
		/// <summary>
		/// A method that no component has is skipped silently; Unity's SendMessage by default logs
		/// an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => FrameLoop.Call(c, methodName, value));
		public static GameObject Find(string name) => FrameLoop.Scene().FirstOrDefault(o => o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		// The named method's IEnumerator runs one step a frame.
		public void StartCoroutine(string methodName) => FrameLoop.coroutines.Add((this, (IEnumerator)FrameLoop.Call(this, methodName)));
	}

	public class Transform : Component, IEnumerable {
		/// <summary>
		/// Setting it keeps localPosition, so the world position shifts; Unity's parent setter
		/// keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

		public Vector3 position {
			// Parent rotation and scale are ignored; Unity applies them.
			get => (parent == null ? Vector3.zero : parent.position) + localPosition;
			set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
		}
		public IEnumerator GetEnumerator() => FrameLoop.objects.Where(o => o.transform.parent == this).Select(o => o.transform).ToList().GetEnumerator();
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// The last Camera to awake becomes main; Unity picks the enabled camera tagged MainCamera.
		/// </summary>
		void Awake() { main = this; }
		// A 600 x 1000 pixel screen, 100 pixels a unit, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + new Vector3((screen.x - 300) / 100, (screen.y - 500) / 100, screen.z);
	}

	public class Collider2D : Component { public Vector2 size; }
	public struct RaycastHit2D { public Collider2D collider; public Vector2 point; }

	public static class Physics2D {
		// The active box that holds the point, nearest the camera first.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (GameObject o in FrameLoop.Scene().OrderBy(o => o.transform.position.z)) {
				Collider2D c = o.GetComponent<Collider2D>();
				Vector3 p = o.transform.position;
				if (c != null && Math.Abs(origin.x - p.x) <= c.size.x / 2 && Math.Abs(origin.y - p.y) <= c.size.y / 2) return new RaycastHit2D { collider = c, point = origin };
			}
			return default;
		}
	}

	public class Canvas : Component { }
	public class Sprite : Object { }
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; public Color color; }
	public class Image : Component { public Sprite sprite; public void SetNativeSize() { } }
}

namespace UnityEngine.EventSystems {
	public class BaseInput { public Vector2 mousePosition; }
	public class BaseInputModule { public BaseInput input; }
	public class BaseEventData { public BaseInputModule currentInputModule; }
}
