// Stand-in for the tk2d sprite toolkit: the two types AnimImport names as field types.
using UnityEngine;

public class tk2dSpriteCollection : MonoBehaviour { }

public class tk2dSpriteAnimation : MonoBehaviour { }
