// Stand-in for the SmartFoxServer 2X client (Sfs2X): ISFSObject and SFSObject, the typed key/value container
// the game sends and receives. Values are kept by key with their type; a Get of a missing key gives the type's
// default (0, false, null); a Get of a key holding another type throws.
using System;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		void PutInt(string key, int val);
		void PutBool(string key, bool val);
		void PutUtfString(string key, string val);
		void PutIntArray(string key, int[] val);
		void PutBoolArray(string key, bool[] val);
		void PutFloatArray(string key, float[] val);
		void PutUtfStringArray(string key, string[] val);

		int GetInt(string key);
		bool GetBool(string key);
		string GetUtfString(string key);
		int[] GetIntArray(string key);
		bool[] GetBoolArray(string key);
		float[] GetFloatArray(string key);
		string[] GetUtfStringArray(string key);
	}

	public class SFSObject : ISFSObject
	{
		private Dictionary<string, object> data = new Dictionary<string, object>();

		public void PutInt(string key, int val) { data[key] = val; }
		public void PutBool(string key, bool val) { data[key] = val; }
		public void PutUtfString(string key, string val) { data[key] = val; }
		public void PutIntArray(string key, int[] val) { data[key] = val; }
		public void PutBoolArray(string key, bool[] val) { data[key] = val; }
		public void PutFloatArray(string key, float[] val) { data[key] = val; }
		public void PutUtfStringArray(string key, string[] val) { data[key] = val; }

		public int GetInt(string key) { return Get<int>(key); }
		public bool GetBool(string key) { return Get<bool>(key); }
		public string GetUtfString(string key) { return Get<string>(key); }
		public int[] GetIntArray(string key) { return Get<int[]>(key); }
		public bool[] GetBoolArray(string key) { return Get<bool[]>(key); }
		public float[] GetFloatArray(string key) { return Get<float[]>(key); }
		public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }

		private T Get<T>(string key)
		{
			object val;
			if (key == null || !data.TryGetValue(key, out val) || val == null)
				return default(T);
			if (!(val is T))
				throw new InvalidCastException("SFSObject key '" + key + "' holds " + val.GetType().Name + ", not " + typeof(T).Name);
			return (T)val;
		}

		// What travels over the wire is a serialized copy: later changes to either side do not show on the other.
		internal static SFSObject CopyOf(ISFSObject obj)
		{
			SFSObject src = obj as SFSObject;
			if (src == null)
				return null;
			SFSObject copy = new SFSObject();
			foreach (KeyValuePair<string, object> pair in src.data) {
				Array arr = pair.Value as Array;
				copy.data[pair.Key] = arr != null ? arr.Clone() : pair.Value;
			}
			return copy;
		}
	}
}
