using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;



/// <summary>
/// Both handlers forward to the Office room's "RoboDog" hotspot, so clicking the dog behaves like
/// clicking that hotspot.
/// </summary>
public class CharacterRoboDog : CharacterScript
{
    /// <summary>
    /// Invoked when player chooses the "look" action on this character
    /// </summary>
    public IEnumerator OnLookAt()
    {
        yield return SystemQuest.HandleLookAt(UnityQuest.R.Office.GetHotspot("RoboDog"));
    }
    /// <summary>
    /// Invoked when the player interacts with this character
    /// </summary>
    public IEnumerator OnInteract()
    {
        yield return SystemQuest.HandleInteract(UnityQuest.R.Office.GetHotspot("RoboDog"));
    }
}
