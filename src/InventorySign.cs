/*
 * Gives the sign inventory item its look-at description, shown through C.Display.
 */
using System.Collections;
using UnityQuest;

public class InventorySign : InventoryScript
{

	public IEnumerator OnLookAtInventory(Inventory item)
	{
        yield return C.Display("Flashing neon on a retractable pole, subtly instructing it's viewers to BEWARE! THERE'S SOMETHING TO BEWARE OF HERE!", 98);
	}

}
