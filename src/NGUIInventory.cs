using UnityEngine;
using System.Collections;
public class NGUIInventory : MonoBehaviour
{
	[HideInInspector]
	public NGUIItem draggedItem = new NGUIItem();
	public string emptySlotName;
	public UIFont labelFont;
	public UIAtlas atlas;
	
	[HideInInspector]
	public UISprite dragItem;
	[HideInInspector]
	public UILabel dragLabel;
	
	NGUIInventorySlot[] slots;

	void Start()
	{
		slots = GetComponentsInChildren<NGUIInventorySlot>(true);
	}

	public void AddItem(NGUIItem item)
	{
		// a stackable item goes on a stack of its kind if there is one
		if(item.stackAble)
		{
			foreach(NGUIInventorySlot slot in slots)
			{
				if(slot.item.itemName == item.itemName)
				{
					slot.item.stackSize += item.stackSize;
					slot.Refresh();
					return;
				}
			}
		}
		foreach(NGUIInventorySlot slot in slots)
		{
			if(slot.item.itemName == string.Empty)
			{
				slot.item = item;
				slot.Refresh();
				return;
			}
		}
	}
	
	// write it out and read it back so the copy shares nothing with the original
	public static NGUIItem DeepCopy(NGUIItem item)
	{
		System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		return System.Text.Json.JsonSerializer.Deserialize<NGUIItem>(System.Text.Json.JsonSerializer.Serialize(item, options), options);
	}
}
