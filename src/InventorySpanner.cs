/*
 * Supplies the look-at description for the spanner inventory item through C.Display.
 */
using System.Collections;
using UnityQuest;

public class InventorySpanner : InventoryScript
{
	
    public IEnumerator OnLookAtInventory(Inventory item)
    {
        yield return C.Display("The power-wrench hummed with um... power, I guess", 92);
	}

}
