/*
 * Holds three item lists and shows one at a time in the child NGUIMerchantSlots. Start finds the
 * tagged inventory and the slots, then shows weapons. Each tab method and AddItem go through
 * ShowItems, which puts item i in slot i, pads the other slots with empty items and sets each
 * slot's sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class NGUIMerchant : MonoBehaviour
{
	public List<NGUIItem> weapons = new List<NGUIItem>();
	public List<NGUIItem> armors = new List<NGUIItem>();
	public List<NGUIItem> miscellaneous = new List<NGUIItem>();
	
	NGUIMerchantSlot[] slots;
	NGUIInventory inventory;

	void Start()
	{
		inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
		slots = GetComponentsInChildren<NGUIMerchantSlot>(true);
		Weapons();
	}
	
	// the tabs, each puts its list in the slots
	public void Weapons()
	{
		ShowItems(weapons);
	}
	
	public void Armor()
	{
		ShowItems(armors);
	}
	
	public void Misc()
	{
		ShowItems(miscellaneous);
	}
	
	void ShowItems(List<NGUIItem> items)
	{
		// With the scene's four slots and two weapons, slots 3 and 4 get fresh empty items; items
		// beyond slots.Length are kept but not shown.
		for(int i = 0; i < slots.Length; i++)
		{
			if(i < items.Count)
				slots[i].item = items[i];
			else
			{
				slots[i].item = new NGUIItem();
				slots[i].item.itemName = string.Empty;
			}
			
			if(slots[i].item.itemName == string.Empty)
				slots[i].GetComponent<UISprite>().spriteName = inventory.emptySlotName;
			else
				slots[i].GetComponent<UISprite>().spriteName = slots[i].item.spriteName;
		}
	}
	
	// a sold item goes in the first empty place of its list and that tab is shown
	public void AddItem(NGUIItem item)
	{
		// Anything that is neither a weapon nor a consumable goes to armors, so rings, helmets and
		// boots share that list.
		List<NGUIItem> items = armors;
		if(item.itemType == ItemType.weapon)
			items = weapons;
		else if(item.itemType == ItemType.consumable)
			items = miscellaneous;
		
		// An emptied entry is reused first; only when none exists does the list grow.
		int i = items.FindIndex(x => x.itemName == string.Empty);
		if(i < 0)
			items.Add(item);
		else
			items[i] = item;
		ShowItems(items);
	}
}
