// Stand-in for NGUI 2's NGUITools helpers used by the game (AddWidget, Destroy, FindInParents).
using UnityEngine;

public static class NGUITools
{
	// Adds a child object with a new widget of type T, drawn above the widgets already under go.
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		GameObject child = new GameObject(typeof(T).Name.StartsWith("UI") ? typeof(T).Name.Substring(2) : typeof(T).Name);
		Transform t = child.transform;
		t.parent = go.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		T widget = child.AddComponent<T>();
		widget.depth = depth + 1;
		return widget;
	}

	// Destroys obj; a GameObject leaves its parent at once.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	// The first T on go or on its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T comp = go.GetComponent<T>();
		Transform t = go.transform.parent;
		while (t != null && comp == null)
		{
			comp = t.gameObject.GetComponent<T>();
			t = t.parent;
		}
		return comp;
	}
}
