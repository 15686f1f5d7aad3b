// Stand-in for NGUI's UIRoot, the top of a UI: its scaling and the pixel size adjustment.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained }

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualHeight = 720;		// Constrained: the UI's height in virtual pixels
	public int minimumHeight = 320;		// Flexible: pixel perfect between these screen heights
	public int maximumHeight = 1536;

	// The UI's height in virtual pixels for the current screen.
	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Constrained) return manualHeight;
			return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
		}
	}

	// Virtual UI pixels per screen pixel under the object's UIRoot; 1 without one.
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIRoot root = t.GetComponent<UIRoot>();
			if (root) return (float)root.activeHeight / Screen.height;
		}
		return 1f;
	}
}
