/*
 * Drives one slot of the merchant window, sharing the inventory's draggedItem with inventory and
 * equipment slots. A right-click buys one unit into the inventory and empties the merchant list
 * entry. A shift-left-click opens the split window in buying mode. Dragging lifts the item into
 * inventory.draggedItem with a sprite and an optional count label that follow the cursor. A drop
 * from an inventory or equipment slot sells the item to the merchant, and hovering shows a tooltip
 * built from the item's stats.
 */
using UnityEngine;
using System.Collections;
public class NGUIMerchantSlot : MonoBehaviour
{

	[HideInInspector]
	public NGUIItem item;
	NGUIInventory inventory;
	[HideInInspector]
	public	UISprite sprite;
	
	UISprite dragItem;
	UILabel dragLabel;
	bool dragging ;
	
	[HideInInspector]
	public NGUIItemSplitWindow splitWindow;
	
	Camera uiCamera;
	
	NGUIMerchant merchant;

	public UISprite tooltipBackground;
	public UILabel tooltipLabel;

	void Start()
	{
		// Start requires objects tagged Merchant, ItemSplitWindow, Inventory and uiCamera to
		// exist, or GetComponent is reached on null.
		merchant = GameObject.FindGameObjectWithTag("Merchant").GetComponent<NGUIMerchant>();
		splitWindow =  GameObject.FindGameObjectWithTag("ItemSplitWindow").GetComponent<NGUIItemSplitWindow>();
		inventory =  GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
		sprite = GetComponent<UISprite>();
		uiCamera = GameObject.FindGameObjectWithTag("uiCamera").GetComponent<Camera>();
	}

	/// <summary>
	/// Handler for the "DropSucces" message that OnDrop sends to the slot a drag came from.
	/// Merchant list entries are matched by reference to the dragged item and replaced with an
	/// empty item, then the drag widgets are removed.
	/// </summary>
	void DropSucces()
	{
		for(int i = 0; i < merchant.weapons.Count; i++)
		{
			if(inventory.draggedItem == merchant.weapons[i])
			{
				merchant.weapons[i]= new NGUIItem();
				merchant.weapons[i].itemName = string.Empty;
			}
		}
		for(int i = 0; i < merchant.armors.Count; i++)
		{
			if(inventory.draggedItem == merchant.armors[i])
			{
				merchant.armors[i]= new NGUIItem();
				merchant.armors[i].itemName = string.Empty;
				merchant.Armor();
			}
		}
		for(int i = 0; i < merchant.miscellaneous.Count; i++)
		{
			if(inventory.draggedItem == merchant.miscellaneous[i])
			{
				merchant.miscellaneous[i]= new NGUIItem();
				merchant.miscellaneous[i].itemName = string.Empty;
				merchant.Misc();
			}
		}
		Destroy(dragItem.gameObject);
		Destroy(dragLabel);		
		sprite.spriteName = inventory.emptySlotName;
		dragging = false;
	}
	
	IEnumerator OnPress(bool state)
	{
		if(state)
		{
			
			// Right-click without shift on a filled slot: stackSize is set to 1 before copying, so
			// the inventory gets a single unit.
			if(!Input.GetKey(KeyCode.LeftShift) && Input.GetMouseButtonDown(1) && item.itemName != string.Empty)
			{
				
				item.stackSize = 1;
				inventory.AddItem(NGUIInventory.DeepCopy(item));
				if(item.itemType == ItemType.weapon)
				{
					for(int i = 0;i < merchant.weapons.Count; i++)
					{
						if(merchant.weapons[i] == item)
						{
							merchant.weapons[i] = new NGUIItem();			
							merchant.weapons[i].itemName = string.Empty;
							sprite.spriteName = inventory.emptySlotName; 
						

							// The slot now holds an empty item, so later presses, drags and
							// tooltips treat it as empty.
							item = new NGUIItem();
							item.itemName = string.Empty;
							break;
						}
					}
				}
				// Every non-consumable type, weapons included, is searched in armors. Consumables
				// are searched in miscellaneous.
				if(item.itemType != ItemType.consumable)
				{		
					for(int i = 0; i < merchant.armors.Count; i++)
					{
						if(merchant.armors[i] == item)
						{
							merchant.armors[i] = new NGUIItem();
							merchant.armors[i].itemName = string.Empty;
							sprite.spriteName =  inventory.emptySlotName;
							
					
							item = new NGUIItem();
							item.itemName = string.Empty;
							break;
						}
					}
				}	
				else
				{
					for(int i = 0; i < merchant.miscellaneous.Count; i++)
					{
						if(merchant.miscellaneous[i] == item)
						{
							merchant.miscellaneous[i] = new NGUIItem();
							merchant.miscellaneous[i].itemName = string.Empty;
							sprite.spriteName =  inventory.emptySlotName;
							item = new NGUIItem();
							item.itemName = string.Empty;
							break;
						}
					}
				}
				
				
			}
			else if(Input.GetKey(KeyCode.LeftShift) && Input.GetMouseButtonDown(0) && item.stackAble)
			{

				// Shift-left-click on a stackable item opens the split window in buying mode,
				// starting at a count of 1.
				splitWindow.itemToSplit = item;
				splitWindow.stackSize =1;
				splitWindow.buying = true;
								
				Vector3 pos = Input.mousePosition;
				// Pixels divided by the screen size give viewport coordinates, e.g. (960,540) on
				// 1920x1080 gives (0.5,0.5).
				pos.x /= Screen.width;
				pos.y /= Screen.height; 
				pos =uiCamera.ViewportToWorldPoint(pos);
				
				splitWindow.transform.position = pos;
				
				// Only the window's children are switched on, not its root object.
				foreach (Transform trans in  splitWindow.transform){
					trans.gameObject.SetActive(true);
				}
			}
			
		}
		else
		{
			// On release, one fixed update passes first. If DropSucces ran in that time, dragging
			// is already false. Otherwise the dragged item is put back into this slot.
			yield return new WaitForFixedUpdate();
			

			if(dragging)
			{
				item = inventory.draggedItem;
				sprite.spriteName = item.spriteName;
				
				dragging = false;
				inventory.draggedItem = new NGUIItem();
				
				Destroy(dragItem.gameObject);
				if(dragLabel) Destroy(dragLabel.gameObject);
			}
		}
		yield return new WaitForEndOfFrame();
	}
	
	void OnDrop(GameObject origin)
	{
		// Only drags from inventory or equipment slots are accepted, so drops from other merchant
		// slots are ignored.
		if(origin.GetComponent<NGUIInventorySlot>() ||origin.GetComponent<NGUIEquipmentSlot>())
		{

			// The copy goes to the merchant, the shared draggedItem is cleared, and only then is
			// the origin slot told that the drop succeeded.
			merchant.AddItem(NGUIInventory.DeepCopy(inventory.draggedItem));
			inventory.draggedItem = new NGUIItem();
			inventory.draggedItem.itemName = string.Empty;
			
			origin.SendMessage("DropSucces");

			Destroy(inventory.dragItem);
			Destroy(inventory.dragLabel);
		}
	}
	
	/// <summary>
	/// On the first left-button drag of a filled slot, the item is lifted into
	/// inventory.draggedItem and the slot is emptied. Every later drag event only moves the
	/// widgets.
	/// </summary>
	void OnDrag(Vector2 offset)
	{
		if(Input.GetMouseButton(0))
		{
			if(!dragging && item.itemName != string.Empty)
			{
				item.stackSize = 1;
				
				// The split window is hidden so that it does not stay open for an item that has
				// left the slot.
				foreach (Transform trans in splitWindow.transform){
					trans.gameObject.SetActive(false);
				}
				if(item.stackAble)
				{
					dragLabel = NGUITools.AddWidget<UILabel>(transform.parent.gameObject);
					
					dragLabel.text = item.stackSize.ToString();
					dragLabel.bitmapFont = inventory.labelFont;
					dragLabel.pivot = UIWidget.Pivot.BottomRight;
					dragLabel.MakePixelPerfect();
				}
				
				dragItem = NGUITools.AddWidget<UISprite>(transform.parent.gameObject);
				dragItem.pivot = UIWidget.Pivot.Top;
				
				dragItem.atlas = inventory.atlas;
				dragItem.spriteName = item.spriteName;
				
				dragItem.width = sprite.width;
				dragItem.height = sprite.height;
				
				inventory.draggedItem = item;				
				sprite.spriteName = inventory.emptySlotName;
                item = new NGUIItem();
				item.itemName = string.Empty;				
			}
			dragging = true;
			
			
			if(dragItem)
			{	
				Vector3 pos = Input.mousePosition;
				// Clamping keeps the dragged sprite inside the screen when the cursor leaves the
				// window.
				pos.x = Mathf.Clamp01(pos.x / Screen.width);
				pos.y = Mathf.Clamp01(pos.y / Screen.height);
				dragItem.transform.position = uiCamera.ViewportToWorldPoint(pos);
				
				if(dragLabel)
				{
					dragLabel.transform.position =  uiCamera.ViewportToWorldPoint(pos);
					// The label sits one sprite width right and one height down from the sprite.
					// Depth 100 and z -2 draw it above the slots.
					dragLabel.transform.localPosition = new Vector3(dragLabel.transform.localPosition.x+dragItem.width,
					                                                dragLabel.transform.localPosition.y-dragItem.height ,
					                                                -2);
					dragLabel.depth = 100;
				}
				
				dragItem.depth = 100;
			}
		}
	}

	void OnTooltip(bool show)
	{
		// Builds the tooltip text by item type. Weapons show hand use, damage, speed and damage
		// per second. Other non-consumables show armor, and consumables show useEffect. A stat
		// line appears only when that stat is above zero.
		if (show && item.itemName != string.Empty) 
		{
			tooltipBackground.gameObject.SetActive(true);
			tooltipLabel.gameObject.SetActive(true);
			
			string toolTip = string.Empty;
			if (item.itemType == ItemType.weapon)
			{
				toolTip += (item.itemName + "\n" + " \n");
				if(item.twoHanded)
					toolTip +=("Two-Hand" + "\t\t\t\t\t" + item.itemType + "\n");
				else
					toolTip += ("One-Hand" + "\t\t\t\t\t" + item.itemType + "\n");
				toolTip += item.minDamage + "-" + item.maxDamage + " Damage\t\t" + "Speed " + item.attackSpeed + " \n";
				// Damage per second is the mean damage divided by attackSpeed, rounded to two
				// places, e.g. min 10, max 20, speed 3 gives 15 / 3 = 5.
				toolTip += ("("  + System.Math.Round((item.minDamage + item.maxDamage)/2 / item.attackSpeed,2) + " Damage per second)\n" + " \n");
				
				if(item.strenght > 0)
				{
					toolTip += " + " + item.strenght + "Strength \n";
				}
				if(item.dexterity > 0)
				{
					toolTip += "+ " + item.dexterity + "Dexterity \n";
				}
				if(item.vitality > 0)
				{
					toolTip += "+ " + item.vitality + "Vitality\n";
				}
				if(item.magic > 0)
				{
					toolTip += "+ " + item.magic + "Magic\n";
				}
			}
			else if (item.itemType != ItemType.consumable)
			{
				toolTip +=item.itemName + "\n";
				toolTip +=(item.itemType + "\n");
				toolTip += (item.armor + " Armor\n");


				if(item.strenght > 0)
				{
					toolTip += " + " + item.strenght + "Strength\n";
				}
				if(item.dexterity > 0)
				{
					toolTip += "+ " + item.dexterity + "Dexterity\n";
				}
				if(item.vitality > 0)
				{
					toolTip += "+ " + item.vitality + "Vitality\n";
				}
				if(item.magic > 0)
				{
					toolTip += "+ " + item.magic + "Magic\n";
				}
			}
			else
			{
				toolTip +=item.itemName + "\n";
				toolTip += item.useEffect;
			}
			
			
			tooltipLabel.text = toolTip;		
			Vector2 textSize = tooltipLabel.printedSize;		
			// The background is sized to the label's printed text.
			tooltipBackground.width = Mathf.RoundToInt(textSize.x);
			tooltipBackground.height = Mathf.RoundToInt(textSize.y);
			
			tooltipBackground.transform.localPosition =  new Vector3(tooltipLabel.transform.localPosition.x,
			                                                         tooltipLabel.transform.localPosition.y + 10f, 1);

			Vector3 pos = Input.mousePosition;
			Transform myTrans = tooltipBackground.transform.parent;
			Vector3 size = new Vector3(tooltipBackground.width, tooltipBackground.height, 1);
			
			pos.x = Mathf.Clamp01(pos.x / Screen.width);
			pos.y = Mathf.Clamp01(pos.y / Screen.height);
			
			float ratio = uiCamera.orthographicSize / myTrans.parent.lossyScale.y;
			float offset = Screen.height * 0.5f / ratio;
			// scaleFactor.y is half the background height in viewport units, derived from the
			// camera's orthographic size and the parent's scale.
			Vector2 scaleFactor = new Vector2( ( offset * size.x) /2f / Screen.width, ( offset * size.y /2) / Screen.height);

			// pos.y is kept between scaleFactor.y and 1 minus scaleFactor.y, so the tooltip never
			// crosses the top or bottom edge.
			pos.y = Mathf.Max(pos.y, scaleFactor.y);
			pos.y = Mathf.Min(pos.y, 1f - scaleFactor.y);
			
			myTrans.position = uiCamera.ViewportToWorldPoint(pos);
			pos = myTrans.localPosition;
			pos.x = Mathf.Round(pos.x);
			pos.y = Mathf.Round(pos.y);
			// The rounded x is replaced by the cursor-placed x minus half the background width,
			// e.g. 300 with a width of 120 gives 240. Setting z to -5 puts the tooltip in front.
			pos.x = tooltipBackground.transform.parent.localPosition.x -tooltipBackground.width/2f;
			pos.z = -5;
			myTrans.localPosition = pos;
		}
		else 
		{
			tooltipBackground.gameObject.SetActive(false);
			tooltipLabel.gameObject.SetActive(false);
		}
	}
}
