/*
 * Declares an empty subclass of CharacterScript that adds no behaviour.
 */
using UnityEngine;


public class CharacterGame : CharacterScript
{

}
