// The merchant window: an inventory with six slots, a merchant with four slots carrying
// NGUIMerchantSlot and three tabs, the split window with its buttons, the item tooltip and the
// ui camera, tagged as NGUIMerchantSlot.Start looks them up.
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

public static class MerchantScene
{
	public static GameObject[] Build()
	{
		// The root stays inactive while its children are added and wired; Session hands the
		// returned roots to EngineLoop.Activate afterwards.
		var root = new GameObject("UI Root");
		root.SetActive(false);
		// Assets the widgets point at (prefabs in the engine, so outside the scene's tree).
		var atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		var font = new GameObject("Font").AddComponent<UIFont>();
		// Both are kept inactive and are left out of the returned array, so only the widgets'
		// references reach them.
		atlas.gameObject.SetActive(false); font.gameObject.SetActive(false);

		// The "uiCamera" tag is what NGUIInventorySlot.Start passes to FindGameObjectWithTag to
		// get the camera used while dragging.
		Tagged(Make("Camera", root.transform), "uiCamera").AddComponent<Camera>();

		GameObject tooltip = Make("Tooltip", root.transform);
		UISprite background = Make("Background", tooltip.transform).AddComponent<UISprite>();
		UILabel label = Make("Label", tooltip.transform).AddComponent<UILabel>();
		// The tooltip's sprite and label start hidden; every merchant slot gets these same two
		// objects below.
		background.gameObject.SetActive(false); label.gameObject.SetActive(false);

		// The "Inventory" tag is the one NGUIInventorySlot, NGUIMerchant and NGUIItemSplitWindow
		// look up in their Start methods.
		GameObject inv = Tagged(Make("Inventory", root.transform), "Inventory");
		var inventory = inv.AddComponent<NGUIInventory>();
		// emptySlotName is the sprite that NGUIInventorySlot.Refresh and NGUIMerchant.ShowItems
		// show for an item whose itemName is empty.
		inventory.emptySlotName = "emptyslot"; inventory.atlas = atlas; inventory.labelFont = font;
		for (int i = 1; i <= 6; i++)
		{
			GameObject go = Make("I" + i, inv.transform);
			go.AddComponent<UISprite>().atlas = atlas;
			var slot = go.AddComponent<NGUIInventorySlot>();
			// Only I1 starts filled; the other five get a new NGUIItem whose itemName defaults to
			// empty, so AddItem treats them as free.
			slot.item = i == 1 ? Item("Leather Boots", "boots", ItemType.boots, armor: 4, dexterity: 2) : new NGUIItem();
			// Refresh writes stackSize into this label for stackable items and clears it
			// otherwise.
			slot.stackLabel = Make("Count", go.transform).AddComponent<UILabel>();
		}

		GameObject mer = Tagged(Make("Merchant", root.transform), "Merchant");
		var merchant = mer.AddComponent<NGUIMerchant>();
		// Two weapons for four slots, so the Weapons tab shown at Start leaves M3 and M4 empty.
		merchant.weapons = new List<NGUIItem> {
			Item("Sword", "sword", ItemType.weapon, min: 10, max: 20, speed: 1.5f, strenght: 5),
			Item("Great Axe", "greataxe", ItemType.weapon, min: 20, max: 40, speed: 0.8f, strenght: 10, vitality: 2, twoHanded: true) };
		merchant.armors = new List<NGUIItem> {
			Item("Iron Helmet", "helmet", ItemType.helmet, armor: 12, vitality: 3),
			Item("Silver Ring", "ring", ItemType.ring, magic: 4) };
		merchant.miscellaneous = new List<NGUIItem> {
			Item("Health Potion", "potion", ItemType.consumable, stackAble: true, useEffect: "Restores 50 health") };
		// The tab buttons target the merchant object, so clicking "Armor" calls
		// NGUIMerchant.Armor.
		foreach (string tab in new[] { "Weapons", "Armor", "Misc" }) Button(mer, tab, mer);
		for (int i = 1; i <= 4; i++)
		{
			GameObject go = Make("M" + i, mer.transform);
			go.AddComponent<UISprite>().atlas = atlas;
			var slot = go.AddComponent<NGUIMerchantSlot>();
			// Each slot gets the same tooltip background and label.
			slot.tooltipBackground = background; slot.tooltipLabel = label;
		}

		GameObject split = Tagged(Make("SplitWindow", root.transform), "ItemSplitWindow");
		// The Amount label is overwritten with stackSize on every Update of the split window.
		split.AddComponent<NGUIItemSplitWindow>().stackLabel = Make("Amount", split.transform).AddComponent<UILabel>();
		// Less, More and Ok call the methods of the same names on NGUIItemSplitWindow.
		foreach (string button in new[] { "Less", "More", "Ok" }) Button(split, button, split);

		return new[] { root };
	}

	/// <summary>
	/// Returns the object it was given, so it can wrap a Make call.
	/// </summary>
	static GameObject Tagged(GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	// A button sends its message (named as the button) to the target when clicked.
	static void Button(GameObject parent, string name, GameObject target)
	{
		GameObject go = Make(name, parent.transform);
		go.AddComponent<UISprite>().spriteName = "button";
		var message = go.AddComponent<UIButtonMessage>();
		message.target = target; message.functionName = name;
	}

	/// <summary>
	/// Fields not passed keep these defaults: zero stats, an attackSpeed of 1 and a null useEffect,
	/// while stackSize keeps NGUIItem's own default of 1.
	/// </summary>
	static NGUIItem Item(string name, string sprite, ItemType type, int min = 0, int max = 0, float speed = 1, bool twoHanded = false,
		int armor = 0, int strenght = 0, int dexterity = 0, int vitality = 0, int magic = 0, bool stackAble = false, string useEffect = null) =>
		new NGUIItem { itemName = name, spriteName = sprite, itemType = type, minDamage = min, maxDamage = max, attackSpeed = speed,
			twoHanded = twoHanded, armor = armor, strenght = strenght, dexterity = dexterity, vitality = vitality, magic = magic,
			stackAble = stackAble, useEffect = useEffect };
}
