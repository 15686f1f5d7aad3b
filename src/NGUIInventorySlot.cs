using UnityEngine;
using System.Collections;
public class NGUIInventorySlot : MonoBehaviour
{
	public NGUIItem item;
	NGUIInventory inventory;
	[HideInInspector]
	public UISprite sprite;
	public UILabel stackLabel;
	
	bool dragging;
	Camera uiCamera;

	void Start()
	{
		inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
		sprite = GetComponent<UISprite>();
		uiCamera = GameObject.FindGameObjectWithTag("uiCamera").GetComponent<Camera>();
		Refresh();
	}
	
	// shows the item or the empty slot, and the size of a stack
	public void Refresh()
	{
		if(item.itemName == string.Empty)
			sprite.spriteName = inventory.emptySlotName;
		else
			sprite.spriteName = item.spriteName;
		if(item.stackAble)
			stackLabel.text = item.stackSize.ToString();
		else
			stackLabel.text = string.Empty;
	}
	
	// the merchant took the item, the slot stays empty
	void DropSucces()
	{
		item = new NGUIItem();
		item.itemName = string.Empty;
		Refresh();
		dragging = false;
	}
	
	IEnumerator OnPress(bool state)
	{
		if(!state)
		{
			// let the drop happen first, if nobody took the item it comes back
			yield return new WaitForFixedUpdate();
			
			if(dragging)
			{
				item = inventory.draggedItem;
				dragging = false;
				inventory.draggedItem = new NGUIItem();
				inventory.draggedItem.itemName = string.Empty;
				Refresh();
				
				Destroy(inventory.dragItem.gameObject);
				Destroy(inventory.dragLabel);
			}
		}
	}
	
	void OnDrag(Vector2 offset)
	{
		if(Input.GetMouseButton(0))
		{
			// first drag frame picks the item up, the inventory holds it till a drop or a release
			if(!dragging && item.itemName != string.Empty)
			{
				if(item.stackAble)
				{
					inventory.dragLabel = NGUITools.AddWidget<UILabel>(transform.parent.gameObject);
					inventory.dragLabel.text = item.stackSize.ToString();
					inventory.dragLabel.bitmapFont = inventory.labelFont;
					inventory.dragLabel.pivot = UIWidget.Pivot.BottomRight;
					inventory.dragLabel.depth = 100;
				}
				
				inventory.dragItem = NGUITools.AddWidget<UISprite>(transform.parent.gameObject);
				inventory.dragItem.pivot = UIWidget.Pivot.Top;
				inventory.dragItem.atlas = inventory.atlas;
				inventory.dragItem.spriteName = item.spriteName;
				inventory.dragItem.width = sprite.width;
				inventory.dragItem.height = sprite.height;
				inventory.dragItem.depth = 100;
				
				inventory.draggedItem = item;
				item = new NGUIItem();
				item.itemName = string.Empty;
				Refresh();
				dragging = true;
			}
			
			if(dragging)
			{
				Vector3 pos = Input.mousePosition;
				pos.x = Mathf.Clamp01(pos.x / Screen.width);
				pos.y = Mathf.Clamp01(pos.y / Screen.height);
				inventory.dragItem.transform.position = uiCamera.ViewportToWorldPoint(pos);
				if(inventory.dragLabel)
					inventory.dragLabel.transform.position = uiCamera.ViewportToWorldPoint(pos);
			}
		}
	}
}
