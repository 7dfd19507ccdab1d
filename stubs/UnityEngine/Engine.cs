// A stand-in for the game engine: the host's side of it. The host builds the scene, calls Step
// for each frame and hears of level loads, quitting and opened addresses through the hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static IReadOnlyList<GameObject> objects => scene;
		public static Action<int> loadLevel;
		public static Action quit;
		public static Action<string> openURL;

		// One frame: Start where it is due, Update on every active script in creation order,
		// then coroutines and rigidbody motion.
		public static void Step()
		{
			StartScripts();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.gameObject.activeInHierarchy) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
			{
				r.wait -= Time.deltaTime;
				if (r.owner.destroyed || r.wait <= 0 && !r.Next()) routines.Remove(r);
			}
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body) body.Move();
			Input.EndFrame();
		}

		// Start on every active script that has not had it; the engine does this before a frame's
		// physics messages and updates.
		public static void StartScripts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
		}

		// Takes an object and its children out of the scene: a prefab, kept for Instantiate.
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			foreach (Component c in go.components)
				if (c is MonoBehaviour b) behaviours.Remove(b);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		public static void Clear()
		{
			foreach (GameObject go in scene.ToArray()) Remove(go);
			routines.Clear();
			Input.EndFrame();
		}

		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo m))
				messages[(type, name)] = m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine($"{type.Name}.{name}: {e.InnerException}"); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
		{
			var r = new Routine { owner = owner, body = body, name = name };
			if (r.Next()) routines.Add(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name) => routines.RemoveAll(r => r.owner == owner && r.name == name);

		internal static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component c in go.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour b) behaviours.Remove(b);
				}
				scene.Remove(go);
			}
			obj.destroyed = true;
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag, isStatic = original.isStatic };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
				if (!(c is Transform)) copy.Attach((Component)c.Clone());
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}

		sealed class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string name;
			internal double wait;

			// Runs to the next yield; false once the routine is done.
			internal bool Next()
			{
				bool more;
				try { more = body.MoveNext(); }
				catch (Exception e) { Console.Error.WriteLine($"{owner.GetType().Name} coroutine: {e}"); return false; }
				wait = more && body.Current is WaitForSeconds w ? w.seconds : 0;
				return more;
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
