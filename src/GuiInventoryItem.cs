/*
 * Relays each pointer click on this object as a MsgOnItemClick message, with the event data, to
 * components here and on its parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuiInventoryItem : MonoBehaviour, IPointerClickHandler
{
   public void OnPointerClick(PointerEventData eventData)
   {
      SendMessageUpwards("MsgOnItemClick", eventData);
   }

   void Start ()
   {
	}
	
	// Update is called once per frame
	void Update ()
   {
		
	}
}
