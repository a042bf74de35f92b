/*
 * Looking at the robo-dog reuses the Office room's random robo-dog interaction when a RoboDog
 * hotspot exists with a RoomOffice script; otherwise nothing is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

public class InventoryRoboDog : InventoryScript 
{
	public IEnumerator OnLookAtInventory(Inventory item)
	{
		if (Hotspot("RoboDog") != null)
		{
			QuestScript roomScript = Hotspot("RoboDog").GetScript();
			if (roomScript is RoomOffice)
			{
				yield return (roomScript as RoomOffice).RandomRoboDogInteraction(true);
			}
		}
		
		yield return E.Break;
	}
}
