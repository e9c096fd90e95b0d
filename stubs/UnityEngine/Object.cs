// Stand-in for the Unity engine (UnityEngine): Object, with Unity's rules that the scripts rely on:
// Destroy takes effect at the end of the frame, a destroyed object compares equal to null,
// Instantiate deep-copies a hierarchy and names the copy "Name(Clone)".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			Host.destroyQueue.Add(obj);
		}

		// at once, not at the end of the frame
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			Host.DestroyNow(obj);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t <= 0f) Destroy(obj);
			else Host.Schedule(t, delegate { Destroy(obj); });
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = CopyHierarchy(source);
			copy.name = source.name + "(Clone)";
			if (original is Component)
				return copy.GetComponent(original.GetType());
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(source, null, map);
			copy.activeSelf = source.activeSelf;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			Host.Register(copy);
			copy.WakeUp();
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			// the copy's root stays inactive until its fields are copied, so that Awake sees them
			copy.activeSelf = parent != null && source.activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			if (parent != null) ct.SetParentLocal(parent);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(cc);
				map[c] = cc;
			}
			for (int i = 0; i < st.childCount; i++)
				CopyObjects(st.GetChild(i).gameObject, ct, map);
			return copy;
		}

		/// <summary>
		/// Every instance field that is not readonly is copied here, private ones included. Values
		/// that are neither Objects nor one of the listed array types, such as lists and other
		/// class instances, end up shared with the original. Unity's Instantiate copies only
		/// serialized fields, leaves the others at their defaults, and gives serialized lists and
		/// classes copies of their own.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Vector3[] || value is int[] || value is float[] || value is string[] || value is bool[])
				return ((Array)value).Clone();
			return value;
		}
	}
}
