/*
 * A popup for choosing a stack count: Start finds the tagged inventory and hides every child, the
 * Less and More buttons change stackSize, Update copies it into the label each frame, and Ok adds
 * that many of itemToSplit to the inventory when buying is set.
 */
using UnityEngine;
using System.Collections;
public class NGUIItemSplitWindow : MonoBehaviour
{
	[HideInInspector]
	public NGUIItem itemToSplit;
	[HideInInspector]
	public int stackSize;
	[HideInInspector]
	public bool buying;
	
	public UILabel stackLabel;
	NGUIInventory inventory;

	void Start()
	{
		inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
		Close();
	}
	
	void Update()
	{
		stackLabel.text = stackSize.ToString();
	}
	
	// the buttons
	public void More()
	{
		stackSize++;
	}
	
	public void Less()
	{
		// stackSize never goes below 1 here; More has no upper limit.
		if(stackSize > 1)
			stackSize--;
	}
	
	public void Ok()
	{
		// buying puts that many of the merchant's item in the inventory
		if(buying)
		{
			// The copy takes the chosen count, so the merchant's own itemToSplit keeps its
			// stackSize.
			NGUIItem bought = NGUIInventory.DeepCopy(itemToSplit);
			bought.stackSize = stackSize;
			inventory.AddItem(bought);
		}
		buying = false;
		Close();
	}
	
	void Close()
	{
		foreach (Transform trans in transform){
			trans.gameObject.SetActive(false);
		}
	}
}
