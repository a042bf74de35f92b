/*
 * Empty character script; Jon has no custom look or talk handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



public class CharacterJon : CharacterScript
{
    
}
