// Stand-in for the iTween tweening library: the calls the game makes (Hash, MoveTo, MoveBy, ScaleTo,
// RotateTo, RotateBy, Stop, StopByName). A tween is a component on its target, run each frame by the engine.
// Easing is plain linear; callbacks are sent with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	public enum LoopType { none, loop, pingPong }

	// Tweens alive, for Stop, StopByName and the rule that a new tween ends an older one of the same kind.
	static readonly List<iTween> live = new List<iTween>();

	Dictionary<string, object> args;
	string kind;		// "move", "scale" or "rotate"
	bool by;		// MoveBy / RotateBy: the values are amounts, not targets
	bool local;		// which transform values are tweened (local or world)
	string tweenName;
	float delay, duration, waited, elapsed;
	LoopType loop;
	bool running, stopped, backwards;
	float[] from = new float[3], to = new float[3];
	bool[] axes = new bool[3];

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", true); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false); }

	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", true); }

	// Ends every tween on the object.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in live.ToArray())
			if (t != null && t.gameObject == target)
				t.End();
	}

	// Ends every tween given this name.
	public static void StopByName(string name)
	{
		foreach (iTween t in live.ToArray())
			if (t != null && t.tweenName == name)
				t.End();
	}

	// Forgets every tween (the engine's reset between runs).
	public static void Reset()
	{
		live.Clear();
	}

	static void Launch(GameObject target, Hashtable table, string kind, bool by)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in table)
			t.args[e.Key.ToString()] = e.Value;
		t.kind = kind;
		t.by = by;
		t.tweenName = t.Get("name") as string;
		t.delay = t.Number("delay", 0f);
		t.duration = t.Number("time", 1f);
		t.loop = LoopType.none;
		object lt = t.Get("looptype");
		if (lt is LoopType)
			t.loop = (LoopType)lt;
		else if (lt != null)
			t.loop = (LoopType)Enum.Parse(typeof(LoopType), lt.ToString(), true);
		if (kind == "scale")
			t.local = true;
		else if (kind == "move" && by)
			t.local = false;
		else
			t.local = t.Get("islocal") != null && Convert.ToBoolean(t.Get("islocal"));
		live.Add(t);
	}

	void Update()
	{
		if (stopped || args == null)
			return;
		float dt = Time.deltaTime;
		if (!running) {
			waited += dt;
			if (waited < delay)
				return;
			dt = waited - delay;
			Begin();
			if (stopped)
				return;
		}
		elapsed += dt;
		if (loop == LoopType.none || duration <= 0f) {
			if (elapsed >= duration) {
				Apply(1f);
				stopped = true;
				try {
					Callback("complete");
				} finally {
					End();
				}
				return;
			}
		} else {
			while (elapsed >= duration) {
				elapsed -= duration;
				if (loop == LoopType.pingPong)
					backwards = !backwards;
			}
		}
		float p = elapsed / duration;
		Apply(backwards ? 1f - p : p);
	}

	void OnDestroy()
	{
		stopped = true;
		live.Remove(this);
	}

	// The delay is over: read the start values, end older tweens of the same kind, send onstart.
	void Begin()
	{
		running = true;
		foreach (iTween t in live.ToArray())
			if (t != this && t != null && t.running && !t.stopped && t.kind == kind && t.gameObject == gameObject)
				t.End();

		Vector3 now = Read();
		from[0] = now.x; from[1] = now.y; from[2] = now.z;
		float[] given = new float[3];
		string whole = kind == "move" ? (by ? "amount" : "position") : kind == "scale" ? "scale" : (by ? "amount" : "rotation");
		if (Get(whole) is Vector3) {
			Vector3 v = (Vector3)Get(whole);
			given[0] = v.x; given[1] = v.y; given[2] = v.z;
			axes[0] = axes[1] = axes[2] = true;
		} else {
			string[] names = { "x", "y", "z" };
			for (int i = 0; i < 3; i++) {
				axes[i] = Get(names[i]) != null;
				given[i] = axes[i] ? Number(names[i], 0f) : (by ? 0f : from[i]);
			}
		}

		if (kind == "move" && by) {
			// Moves by an amount along the object's own axes (Space.Self, the default) or the world axes.
			Vector3 amount = new Vector3(given[0], given[1], given[2]);
			object space = Get("space");
			if (space == null || (Space)space == Space.Self)
				amount = transform.rotation * amount;
			given[0] = amount.x; given[1] = amount.y; given[2] = amount.z;
			for (int i = 0; i < 3; i++) {
				to[i] = from[i] + given[i];
				axes[i] = given[i] != 0f;
			}
		} else if (kind == "rotate" && by) {
			// Amounts are in turns: each is multiplied by 360 degrees.
			for (int i = 0; i < 3; i++)
				to[i] = from[i] + given[i] * 360f;
		} else if (kind == "rotate") {
			// Turns the short way round to the angles given.
			for (int i = 0; i < 3; i++) {
				float d = ((given[i] - from[i]) % 360f + 540f) % 360f - 180f;
				to[i] = from[i] + d;
			}
		} else {
			for (int i = 0; i < 3; i++)
				to[i] = given[i];
		}

		if (Get("speed") != null) {
			float dx = to[0] - from[0], dy = to[1] - from[1], dz = to[2] - from[2];
			float speed = Number("speed", 1f);
			duration = speed > 0f ? (float)Math.Sqrt(dx * dx + dy * dy + dz * dz) / speed : 0f;
		}
		Callback("start");
	}

	// Sets the tweened values at fraction p of the way.
	void Apply(float p)
	{
		Vector3 v = Read();
		float x = axes[0] ? from[0] + (to[0] - from[0]) * p : v.x;
		float y = axes[1] ? from[1] + (to[1] - from[1]) * p : v.y;
		float z = axes[2] ? from[2] + (to[2] - from[2]) * p : v.z;
		Write(new Vector3(x, y, z));
	}

	Vector3 Read()
	{
		if (kind == "move")
			return local ? transform.localPosition : transform.position;
		if (kind == "scale")
			return transform.localScale;
		return local ? transform.localEulerAngles : transform.eulerAngles;
	}

	void Write(Vector3 v)
	{
		if (kind == "move") {
			if (local) transform.localPosition = v; else transform.position = v;
		} else if (kind == "scale") {
			transform.localScale = v;
		} else {
			if (local) transform.localEulerAngles = v; else transform.eulerAngles = v;
		}
	}

	void End()
	{
		stopped = true;
		live.Remove(this);
		Destroy(this);
	}

	// Sends on<what> to on<what>target (the tweened object when none is named), with on<what>params if given.
	void Callback(string what)
	{
		string method = Get("on" + what) as string;
		if (string.IsNullOrEmpty(method))
			return;
		object named = Get("on" + what + "target");
		GameObject receiver = named == null ? gameObject : named as GameObject;
		if (receiver == null)
			return;
		object param = Get("on" + what + "params");
		if (param != null)
			receiver.SendMessage(method, param);
		else
			receiver.SendMessage(method);
	}

	object Get(string key)
	{
		object v;
		return args.TryGetValue(key, out v) ? v : null;
	}

	float Number(string key, float otherwise)
	{
		object v = Get(key);
		return v == null ? otherwise : Convert.ToSingle(v);
	}
}
