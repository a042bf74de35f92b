/*
 * Describes the matchbook from the inventory: when FirstOccurance returns true for "LookMatchbook"
 * it gives the long reveal of the name inside, otherwise a shorter recap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

public class InventoryMatchbook : InventoryScript 
{
	public IEnumerator OnLookAtInventory(Inventory item)
	{
		if (SystemQuest.FirstOccurance("LookMatchbook"))
		{
			yield return C.Display("I flipped open the matchbook. \nA single name scrawled inside... Xenise... like Denise but with an X (because it's the future)", 99);
		}
		else
		{
			yield return C.Display("The matchbook was from a local cyber-oke joint. A name, Xenise, was scrawled inside", 100);
		}
	}
}
