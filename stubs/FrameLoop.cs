// Stand-in for the Unity host's frame loop (not a Unity API).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.UI;

namespace UnityEngine {
	public static class FrameLoop {
		internal static List<GameObject> objects = new();
		internal static List<GameObject> destroyed = new();
		internal static List<(Component owner, IEnumerator routine)> coroutines = new();
		static HashSet<Component> started = new();

		public static void Reset() {
			objects.Clear(); destroyed.Clear(); coroutines.Clear(); started.Clear(); DOTween.tweens.Clear();
		}

		// A prefab stays out of the scene: never awakened, updated, hit or listed.
		public static GameObject Prefab(string name, params System.Type[] types) {
			GameObject prefab = new GameObject(name);
			objects.Remove(prefab);
			foreach (System.Type t in types) prefab.AddComponent(t);
			return prefab;
		}

		public static List<GameObject> Scene() => objects.Where(o => o.live).ToList();

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<Component> components = Scene().SelectMany(o => o.components).ToList();
			foreach (Component c in components) if (started.Add(c)) Call(c, "Start");
			foreach (Component c in components) Call(c, "Update");
			// Each live coroutine advances one step every frame whatever it yielded; Unity waits
			// out a yielded WaitForSeconds.
			foreach (var c in coroutines.ToList()) if (!c.owner.gameObject.live || !c.routine.MoveNext()) coroutines.Remove(c);
			DOTween.Step(deltaTime);
			foreach (GameObject o in destroyed) objects.Remove(o);
			destroyed.Clear();
		}

		public static string List() => string.Join("\n", Scene().Select(o => Path(o) + " " + o.transform.position + (o.GetComponent<Text>() is Text t ? $" \"{t.text}\" {t.color}" : "")));

		static string Path(GameObject o) => (o.transform.parent == null ? "" : Path(o.transform.parent.gameObject) + "/") + o.name;

		internal static object Call(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
		}
	}
}
