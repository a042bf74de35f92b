/*
 * Describes the axe when looked at in the inventory, and adds the love exchange with the axe when
 * FirstOccurance returns true for "loveaxe".
 */
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

public class InventoryAxe : InventoryScript 
{
	public IEnumerator OnLookAtInventory(Inventory item)
	{
		yield return C.Display("The axe felt solid in my hands, starbursts of light glinting off laser-cut alloy", 93);
		if (SystemQuest.FirstOccurance("loveaxe"))
		{
			yield return C.Display("'I love you' I whispered softly", 94);
			yield return C.Display("'I love you more' the axe replied", 95);
			yield return C.Display("'nu-uh' I murmured", 96);
			yield return C.Display("'ya-huh' sighed the axe", 97);
		}
	}
}
