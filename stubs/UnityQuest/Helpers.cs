// Replacement for the UnityQuest framework's helpers, written from their callers in src/:
// singletons, shuffled and ranged random values, game time, the bit mask attribute, and the
// GUI pieces (text, inventory bar) and character parts the game's scripts reach.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	static T s_instance;

	static Singleton()
	{
		Engine.s_resets.Add(() => s_instance = null);
	}

	public static T Instance { get { return s_instance; } }
	public static T Get { get { return s_instance; } }

	/// <summary>Becomes the instance; an existing one is kept unless replace is set.</summary>
	protected void SetSingleton(bool replace)
	{
		if (replace || s_instance == null)
		{
			s_instance = (T)this;
		}
	}

	void Awake()
	{
		SetSingleton(false);
	}
}

/// <summary>Gives each of 0 to count-1 once a round, in shuffled order.</summary>
[Serializable]
public class ShuffledIndex
{
	int[] m_order;
	int m_next;

	public ShuffledIndex(int count)
	{
		m_order = new int[count];
		for (int i = 0; i < count; ++i)
		{
			m_order[i] = i;
		}
		m_next = count;
	}

	public int Next()
	{
		if (m_next >= m_order.Length)
		{
			for (int i = m_order.Length - 1; i > 0; --i)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				int swap = m_order[i];
				m_order[i] = m_order[j];
				m_order[j] = swap;
			}
			m_next = 0;
		}
		return m_order[m_next++];
	}
}

/// <summary>A value picked in a range; Randomise picks a new one.</summary>
[Serializable]
public class MinMaxRange
{
	public float m_min;
	public float m_max;
	float m_value;

	public MinMaxRange(float min, float max)
	{
		m_min = min;
		m_max = max;
		Randomise();
	}

	public void Randomise()
	{
		m_value = UnityEngine.Random.Range(m_min, m_max);
	}

	public static explicit operator float(MinMaxRange range)
	{
		return range.m_value;
	}
}

public static class SystemTime
{
	/// <summary>True on the frame in which game time crosses a multiple of the interval.</summary>
	public static bool TimePassed(float interval)
	{
		return interval > 0f && Math.Floor(Time.time / interval) != Math.Floor((Time.time - Time.deltaTime) / interval);
	}
}

public class BitMaskAttribute : PropertyAttribute
{
	public BitMaskAttribute(Type type)
	{
	}
}

public class QuestText : MonoBehaviour
{
	string m_text = string.Empty;

	public string text { get { return m_text; } }

	public void SetText(string text)
	{
		m_text = text;
	}
}

/// <summary>The inventory bar: it shows the held items when highlighted, and its item clicks reach it here.</summary>
public class GuiDropDownBar : MonoBehaviour
{
	public void HighlightForTime(float time)
	{
		Debug.Log("[inventory: " + string.Join(", ", UnityQuest.C.Player.m_inventory) + "]");
	}

	void MsgOnItemClick(PointerEventData eventData)
	{
		SystemQuest.OnInventoryClick(SystemQuest.GetInventory(eventData.pointerPress.name), eventData.button == PointerEventData.InputButton.Right);
	}
}

public class CharacterComponent : MonoBehaviour
{
	public GameObject GetSprite()
	{
		return gameObject;
	}
}

/// <summary>The scene object of a room, prop, hotspot or GUI.</summary>
public class QuestComponent : MonoBehaviour { }

public class CharacterSM
{
	public enum eState { Idle, Walk, Talk, Animate }
}
