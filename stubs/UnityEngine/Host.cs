// Stand-in for the Unity engine (UnityEngine): the part of the host program that runs the scripts.
// The example program and the tests call it as Unity would: they register the prefabs (Resources.Load)
// and the builders of the scenes (Application.LoadLevel), build the objects of the first scene, and run frames.
// A frame runs the pending Starts, Update, FixedUpdate, the coroutines and invokes that are due,
// the end-of-frame Destroys, then a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;

		// true once the game has called Application.Quit
		public static bool QuitRequested { get; internal set; }

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		// --- what the host registers ---

		public static void RegisterPrefab(string name, GameObject prefab)
		{
			prefab.isAsset = true;
			Unregister(prefab);
			prefabs[name] = prefab;
		}

		internal static GameObject Prefab(string name)
		{
			GameObject go;
			return prefabs.TryGetValue(name, out go) ? go : null;
		}

		public static void RegisterScene(string levelName, Action builder)
		{
			scenes[levelName] = builder;
		}

		// --- the frame loop ---

		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && Live(mb) && mb.enabled)
				{
					mb.started = true;
					mb.Call("Start");
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb) && mb.enabled) mb.Call("Update");
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb) && mb.enabled) mb.Call("FixedUpdate");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Due()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due > Time.time + 1e-4f) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat;
				else invokes.Remove(inv);
				if (inv.owner != null) inv.owner.Call(inv.method);
			}
			invokes.RemoveAll(i => i.owner == null);
			ApplyDestroys();
			if (pendingLevel != null) ApplyLevelLoad();
		}

		// runs frames for a span of seconds
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += deltaTime)
				RunFrame(deltaTime);
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb)) mb.Call("OnApplicationPause", paused);
		}

		public static void SendApplicationQuit()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb)) mb.Call("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// everything back as at the start of a run: objects, time, settings, prefabs, scenes, the stand-ins
		public static void Reset()
		{
			roots.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			prefabs.Clear();
			scenes.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Application.Reset();
			PlayerPrefs.Reset();
			Screen.width = 1536;
			Screen.height = 2048;
			Input.mousePosition = Vector3.zero;
			Sfs2X.ServerStandIn.Reset();
			Prime31.StandIn.Reset();
			PoolManager.Reset();
			FingerGestures.Reset();
			iTween.Reset();
		}

		// --- objects ---

		internal static void Register(GameObject go)
		{
			if (!roots.Contains(go)) roots.Add(go);
		}

		internal static void Unregister(GameObject go) { roots.Remove(go); }

		internal static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root.transform, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform c in t.Children()) Collect(c, all);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(Component c)
		{
			return !c.destroyed && !c.removed && c.gameObject.activeInHierarchy;
		}

		static void ApplyDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					if (o.destroyed) continue;
					DestroyNow(o);
				}
			}
		}

		// what a Destroy does at the end of the frame, and DestroyImmediate at once
		internal static void DestroyNow(Object o)
		{
			if (o is GameObject) DestroyObject((GameObject)o);
			else if (o is Transform) DestroyObject(((Transform)o).gameObject);
			else DestroyComponent((Component)o);
		}

		static void DestroyObject(GameObject go)
		{
			Transform t = go.transform;
			if (t.parent != null) t.parent.Detach(t);
			else Unregister(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform c in go.transform.Children()) MarkDestroyed(c.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			// No OnDisable is sent before OnDestroy here, unlike Unity, which disables a behaviour
			// before destroying it.
			if (mb != null && mb.awoken) mb.Call("OnDestroy");
			c.removed = true;
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		static void ApplyLevelLoad()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in roots.ToArray())
				if (!root.keepOnLoad) Object.Destroy(root);
			ApplyDestroys();
			Application.loadedLevelName = level;
			Action builder;
			if (scenes.TryGetValue(level, out builder)) builder();
		}

		// --- coroutines and invokes ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine(owner, routine, name);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && (name == null || c.name == name)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		// runs an action after some seconds of frames (used by a delayed Destroy)
		internal static void Schedule(float seconds, Action action)
		{
			Coroutine c = new Coroutine(null, Delay(seconds, action), null);
			coroutines.Add(c);
			c.Step();
		}

		static IEnumerator Delay(float seconds, Action action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal bool done;
		float resumeAt;
		object waitingOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.name = name;
			routines.Push(routine);
		}

		internal bool Due()
		{
			if (done) return false;
			if (!ReferenceEquals(owner, null) && (owner.destroyed || !owner.gameObject.activeInHierarchy))
			{
				// it stops with its object
				done = true;
				return false;
			}
			if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
			if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
			return Time.time + 1e-4f >= resumeAt;
		}

		internal void Step()
		{
			while (routines.Count > 0)
			{
				IEnumerator top = routines.Peek();
				if (!top.MoveNext())
				{
					routines.Pop();
					continue;
				}
				object y = top.Current;
				waitingOn = null;
				resumeAt = Time.time + 1e-3f;
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine || y is WWW) waitingOn = y;
				else if (y is IEnumerator) { routines.Push((IEnumerator)y); continue; }
				return;
			}
			done = true;
		}
	}
}
