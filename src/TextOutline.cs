/*
 * Serializable outline settings: width, colour and a direction bit mask.
 */
using UnityEngine;
using System;

[Serializable]
public class TextOutline
{
	public enum eDirection
	{
		Top = 1 << 0,
		Bottom = 1 << 1,
		Left = 1 << 2,
		Right = 1 << 3,
		TopLeft = 1 << 4,
		TopRight = 1 << 5,
		BottomLeft = 1 << 6,
		BottomRight = 1 << 7,
	}
	
	/// <summary>
	/// Each eDirection value is its own bit, so Top with Right is 1 | 8 = 9, and 0 selects none.
	/// </summary>
	[BitMask(typeof(eDirection))]
	public int m_directions = 0;

	public float m_width = 1.0f;
	public Color m_color = Color.black;
}
