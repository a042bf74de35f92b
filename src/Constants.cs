/*
 * Keeps this singleton component alive across scene loads from Start.
 */
using UnityEngine;

public class Constants : Singleton<Constants>
{
   void Start ()
   {
      DontDestroyOnLoad(this);
   }
}
