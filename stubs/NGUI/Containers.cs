// Stand-in for NGUI's widget containers: UIProgressBar and UISlider (a value 0..1), UIToggle
// (a checkbox or, in a group, a radio button) and UITable (lays its children out).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
	float current = 1f;
	public float value { get => current; set => current = Mathf.Clamp01(value); }
}

public class UISlider : UIProgressBar { }

public class UIToggle : UIWidgetContainer
{
	public int group;		// 0: no group
	bool active;

	// A change tells the object's scripts through OnActivate(bool). Turning on a toggle of a
	// group turns off the other active toggles of that group.
	public bool value
	{
		get => active;
		set
		{
			if (active == value) return;
			active = value;
			if (value && group != 0)
				foreach (GameObject go in UnityEngine.World.objects.ToArray())
					if (go.activeInHierarchy)
						foreach (UIToggle t in go.GetComponents<UIToggle>())
							if (t != this && t.group == group) t.value = false;
			gameObject.SendMessage("OnActivate", value);
		}
	}

	// A click flips the toggle; a toggle of a group is only turned on by it.
	void OnClick()
	{
		if (enabled && (group == 0 || !active)) value = !active;
	}
}

public class UITable : UIWidgetContainer
{
	public enum Sorting { None, Alphabetic }

	public Sorting sorting = Sorting.None;	// None: child order, as NGUI's default; Alphabetic: by name
	public Vector2 padding;

	// Puts the active children one under the other from the table's origin, each as tall as
	// the tallest widget in it.
	public void Reposition()
	{
		var items = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) items.Add(t);
		if (sorting == Sorting.Alphabetic) items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float y = -padding.y;
		foreach (Transform t in items)
		{
			float h = 0;
			foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
				h = Math.Max(h, w is UILabel l ? Math.Max(w.height, l.printedSize.y) : w.height);
			t.localPosition = new Vector3(padding.x, y, t.localPosition.z);
			y -= h + padding.y * 2f;
		}
	}
}
