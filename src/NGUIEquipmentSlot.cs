using UnityEngine;
using System.Collections;
public class NGUIEquipmentSlot : MonoBehaviour
{
	public EquipmentSlotType slotType;
	[HideInInspector]
	public NGUIItem item;
	
	// the merchant took what was dragged from here
	void DropSucces()
	{
		item = new NGUIItem();
		item.itemName = string.Empty;
	}
}
