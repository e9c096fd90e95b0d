// Stand-in for the Unity engine (UnityEngine): Camera, Ray, Physics.Raycast, Collider and BoxCollider,
// AudioSource, Animation and WWW, plainly. The UI camera sees the screen as NGUI's does: its height spans
// two world units, centred on the origin. A raycast tests the ray's point against the boxes of the active,
// enabled BoxColliders (world position ± size × scale / 2), nearest first.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;

		// the active, enabled cameras of the scene
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (GameObject go in Host.AllObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) found.Add(c);
				}
				return found.ToArray();
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			float half = Screen.height / 2f;
			return new Ray(new Vector3((p.x - Screen.width / 2f) / half, (p.y - half) / half, -1f), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Host.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				Vector3 c = go.transform.position, half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
				if (Math.Abs(ray.origin.x - c.x) > Math.Abs(half.x) || Math.Abs(ray.origin.y - c.y) > Math.Abs(half.y)) continue;
				float d = c.z - ray.origin.z;
				if (d < 0f || d > distance || d >= best) continue;
				best = d;
				hit.collider = box;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, c.z);
				hit.distance = d;
			}
			return hit.collider != null;
		}
	}

	public class AudioSource : Behaviour
	{
		// true once Play has been called
		public bool played;
		public void Play() { played = true; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public string lastPlayed;

		// the host adds the clips that the scene's animation holds
		public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips[newName] = clip; }
		public AnimationClip GetClip(string clipName) { AnimationClip c; return clips.TryGetValue(clipName, out c) ? c : null; }
		public bool Play(string clipName) { lastPlayed = clipName; return clips.ContainsKey(clipName); }
	}

	// file:// URLs are read for real; there is no network, so any other URL ends with an error
	public class WWW
	{
		public readonly string url;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (!url.StartsWith("file://")) throw new IOException("no network");
				bytes = File.ReadAllBytes(new Uri(url).LocalPath);
			}
			catch (Exception e)
			{
				error = e.Message;
				bytes = new byte[0];
			}
		}
	}
}
