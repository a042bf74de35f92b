/*
 * Holds inspector-set import settings as plain serialized fields and has no behaviour of its own;
 * each animation entry pairs a name with a first frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimImport : MonoBehaviour 
{
	[System.Serializable]
	public class AnimImportData
	{
		public string m_name = string.Empty;
		public int m_firstFrame = 0;
	};

	public string m_sourcePSD = string.Empty;
	public string m_sourceDirectory = string.Empty;

	public bool	m_deleteImportedPngs = true;

	public string m_spriteDirectory = "Sprites";
	public tk2dSpriteCollection m_tkSprites;
	public tk2dSpriteAnimation m_tkAnimation;

	/// <summary>
	/// Starts as an empty list rather than null, so readers can iterate without a null check.
	/// </summary>
	public List<AnimImportData>	m_animations = new List<AnimImportData>();
}
