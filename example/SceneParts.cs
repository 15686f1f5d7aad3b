// The pieces every scene is built of: objects under a parent, and labels.
using UnityEngine;

static class SceneParts
{
	public static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static UILabel Label(string name, Transform parent) => Make(name, parent).AddComponent<UILabel>();
}
