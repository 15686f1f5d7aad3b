// Stand-in for NGUI's UITooltip: Show(text) shows a tooltip text, Show(null) hides it.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	public UILabel text;				// the tooltip object's label, if the scene has one

	// The text being shown, null while hidden.
	public static string shownText { get; private set; }

	public static void Show(string tooltipText)
	{
		shownText = string.IsNullOrEmpty(tooltipText) ? null : tooltipText;
		UITooltip tip = FindObjectOfType<UITooltip>();
		if (tip && tip.text) tip.text.text = shownText ?? "";
	}
}
