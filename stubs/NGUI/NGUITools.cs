// Stands in for NGUI 2's NGUITools: helpers for building and searching the UI hierarchy.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab under parent, at its origin with no rotation, scale one and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Place(parent, go);
		return go;
	}

	// A new object under parent, named after T and carrying a T.
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		Place(parent, go);
		return go.AddComponent<T>();
	}

	static void Place(GameObject parent, GameObject go)
	{
		if (parent == null)
			return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// The T on go itself, else on its nearest ancestor that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = t.gameObject.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	// NGUI lets the widgets below go find their panel again after a move. Widgets here hold no panel,
	// so there is nothing to refresh.
	public static void MarkParentAsChanged(GameObject go)
	{
	}

	// The first camera (enabled, on an active object) whose culling mask takes in the layer.
	public static Camera FindCameraForLayer(int layer)
	{
		int bit = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if (cam != null && (cam.cullingMask & bit) != 0)
				return cam;
		return null;
	}
}
