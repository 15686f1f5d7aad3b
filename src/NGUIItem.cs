using UnityEngine;
using System.Collections;
[System.Serializable]
public class NGUIItem
{
	// an empty name is an empty slot
	public string itemName = string.Empty;
	public string spriteName;
	public ItemType itemType;
	
	public bool stackAble;
	public int stackSize = 1;
	
	//weapons
	public bool twoHanded;
	public int minDamage;
	public int maxDamage;
	public float attackSpeed;
	
	//armor
	public int armor;
	
	public int strenght;
	public int dexterity;
	public int vitality;
	public int magic;
	
	//consumables
	public string useEffect;
}
