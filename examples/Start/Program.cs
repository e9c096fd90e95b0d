// Unity's part at the start of the game, and no more: the objects of the intro scene, the PopUpMessage prefab,
// then frames of simulated time (against the server stand-in) until the game loads another level.
// "--server-down" starts with the server stand-in down (it comes up after 30 s), "--no-internet" with no internet.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Sfs2X.ServerStandIn.Up = Array.IndexOf(args, "--server-down") < 0;
		if (Array.IndexOf(args, "--no-internet") >= 0)
			Application.internetReachability = NetworkReachability.NotReachable;

		GameObject popUp = new GameObject("PopUpMessage");
		foreach (string child in new string[] { "ButtonDismiss/Label", "Titulo/Label", "Bajo/Espon", "ButtonOk", "Texto" })
			Add(popUp, child);
		popUp.transform.Find("ButtonDismiss/Label").gameObject.AddComponent<UILabel>();
		popUp.transform.Find("Titulo/Label").gameObject.AddComponent<UILabel>();
		popUp.transform.Find("Texto").gameObject.AddComponent<UILabel>();
		popUp.AddComponent<PopUpConfiguration>();
		Host.RegisterPrefab("PopUpMessage", popUp);

		GameObject anchor = Add(new GameObject("UI Intro"), "Camera/Anchor");
		anchor.AddComponent<UIPanel>();
		Transform notice = Add(anchor, "PrefabVentanaNotificacion").transform;
		InitializeGame curtain = new GameObject("Cortina_dcha").AddComponent<InitializeGame>();
		GameObject player = new GameObject("Player");
		player.AddComponent<Game>();
		player.AddComponent<PlayerInfo>();
		new GameObject("SFSConnection").AddComponent<SmartFoxConnection>().init = curtain;

		string shown = null;
		for (float t = 0f; t < 120f; t += 1f / 30f)
		{
			if (t >= 30f && !Sfs2X.ServerStandIn.Up)
			{
				Sfs2X.ServerStandIn.Up = true;
				Console.WriteLine("Server up");
			}
			Host.RunFrame(1f / 30f);
			// what the screen shows: the text of the pop-up, when it changes
			if (notice != null && notice.childCount > 0)
			{
				string text = notice.GetChild(notice.childCount - 1).Find("Texto").GetComponent<UILabel>().text;
				if (text != shown)
					Console.WriteLine("Pop-up: " + (shown = text));
			}
			if (Application.loadedLevelName != string.Empty)
			{
				Console.WriteLine("Level loaded: " + Application.loadedLevelName);
				Host.SendApplicationQuit();
				return 0;
			}
		}
		Console.WriteLine("No level loaded after 120 s");
		return 1;
	}

	// the object at a path below a parent, created as the scene holds it
	static GameObject Add(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string part in path.Split('/'))
		{
			Transform t = go.transform.Find(part);
			if (t == null)
			{
				t = new GameObject(part).transform;
				t.parent = go.transform;
			}
			go = t.gameObject;
		}
		return go;
	}
}
