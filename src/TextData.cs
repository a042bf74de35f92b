/*
 * Serializable record with no logic: a text string, two ids, source fields and translations.
 */
using UnityEngine;
using System;

[Serializable]
public class TextData
{
	public string m_character;
	public int m_id;
	public int m_orderId;
	public string m_string;
	public string m_sourceFile;
	public string m_sourceFunction;
	public string m_sourceMethod;
	public string[] m_translations;
}
