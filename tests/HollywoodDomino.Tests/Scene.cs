// The host's part for the tests: builds the scene objects that the scripts look up, from their paths,
// and the prefabs that they load, as the engine's scenes and assets would hold them.
using System;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	// finds or creates every object along the path ("UI Intro/Camera/Anchor/PrefabVentanaNotificacion"); returns the last
	public static GameObject Path(string path)
	{
		string[] parts = path.Split('/');
		// A leading "/" finds only a root object, so a same-named child elsewhere is not reused.
		GameObject go = GameObject.Find("/" + parts[0]) ?? new GameObject(parts[0]);
		for (int i = 1; i < parts.Length; i++)
			go = Child(go, parts[i]);
		return go;
	}

	// finds or creates the object at a path below a parent (a prefab or a scene object)
	public static GameObject Child(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string part in path.Split('/'))
		{
			// Transform.Find takes one name at a time here, creating each missing level, and it
			// also finds inactive children.
			Transform t = go.transform.Find(part);
			if (t == null)
			{
				GameObject created = new GameObject(part);
				created.transform.parent = go.transform;
				// A created child takes its parent's layer instead of the default one.
				created.layer = go.layer;
				t = created.transform;
			}
			go = t.gameObject;
		}
		return go;
	}

	// the component T on the object at the path, added if it has none
	public static T Add<T>(string path) where T : Component
	{
		return On<T>(Path(path));
	}

	public static T On<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// the component T on the object at a path below a parent, added if it has none
	public static T On<T>(GameObject parent, string path) where T : Component
	{
		return On<T>(Child(parent, path));
	}

	// what the intro leaves to every later level: "SFSConnection" connected and logged in, "Player" with its Game
	public static SmartFoxConnection Connect()
	{
		InitializeGame curtain = Add<InitializeGame>("Cortina_dcha");
		curtain.enabled = false;
		Add<Game>("Player");
		Add<PlayerInfo>("Player");
		SmartFoxConnection connection = Add<SmartFoxConnection>("SFSConnection");
		// The disabled curtain runs none of its own updates; it is there only as the connection's
		// init.
		connection.init = curtain;
		Host.RunFrame();
		Host.RunFrame();
		return connection;
	}

	// loads a level as Application.LoadLevel does, with the objects that the builder makes; its scripts start at the next frame
	public static void Load(string level, Action build)
	{
		Host.RegisterScene(level, build);
		Application.LoadLevel(level);
		Host.RunFrame();
	}

	// the server's answer, dispatched at the next frame
	public static void Answer(string command, Sfs2X.Entities.Data.ISFSObject parameters)
	{
		Sfs2X.ServerStandIn.Push(command, parameters);
		Host.RunFrame();
	}

	// the parameters of a server answer from key, value pairs (int, bool, string, int[], string[]), added to an object
	public static SFSObject Put(SFSObject o, params object[] pairs)
	{
		// The pairs must alternate a string key and a value, so an odd count overruns the array.
		for (int i = 0; i < pairs.Length; i += 2)
			switch (pairs[i + 1])
			{
				case int v: o.PutInt((string)pairs[i], v); break;
				case bool v: o.PutBool((string)pairs[i], v); break;
				case string v: o.PutUtfString((string)pairs[i], v); break;
				case int[] v: o.PutIntArray((string)pairs[i], v); break;
				// Any other value type is cast to string[], which throws for anything else.
				default: o.PutUtfStringArray((string)pairs[i], (string[])pairs[i + 1]); break;
			}
		return o;
	}

	public static SFSObject Sfs(params object[] pairs) { return Put(new SFSObject(), pairs); }

	// the text of the label at a path below an object
	public static string Text(Transform t, string path) { return t.Find(path).GetComponent<UILabel>().text; }

	// a prefab: an asset with the children at the given paths, each child named "Label" or "Texto" with a UILabel
	public static GameObject Prefab(string name, params string[] children)
	{
		GameObject root = new GameObject(name);
		foreach (string path in children)
		{
			GameObject child = Child(root, path);
			string last = child.name;
			// StartsWith also matches "Label1" or "LabelEnterEmail". Intermediate levels of a path
			// get no label.
			if (last.StartsWith("Label") || last == "Texto") On<UILabel>(child);
		}
		Host.RegisterPrefab(name, root);
		return root;
	}

	// the pop-up that every screen shows its warnings in, with the children that PopUpConfiguration looks up
	public static GameObject PopUpPrefab()
	{
		GameObject popUp = Prefab("PopUpMessage", "ButtonDismiss/Label", "Titulo/Label", "Bajo/Espon", "ButtonOk", "Texto");
		popUp.AddComponent<PopUpConfiguration>();
		return popUp;
	}

	// the text of the pop-up shown under a container, or null when there is none
	public static string PopUpText(string containerPath)
	{
		GameObject container = GameObject.Find(containerPath);
		if (container == null || container.transform.childCount == 0) return null;
		// The last child is the pop-up shown most recently.
		return container.transform.GetChild(container.transform.childCount - 1).Find("Texto").GetComponent<UILabel>().text;
	}
}

// every test starts from an empty engine, as a fresh run of the game would
public abstract class HostTest : IDisposable
{
	protected HostTest()
	{
		// A directory per process, so test runs in separate processes never share a
		// PlayerPrefs.txt.
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "HollywoodDominoTests" + Environment.ProcessId);
		Host.Reset();
		// English is set, so texts read before any language is chosen are the English ones.
		Language.SwitchLanguage("EN");
	}
	public void Dispose() { Host.Reset(); }
}
