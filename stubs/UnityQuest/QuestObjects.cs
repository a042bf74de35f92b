// Replacement for the UnityQuest framework's objects, written from their callers in src/:
// characters, props, hotspots, inventory items, rooms, GUIs, the camera, the cursor, and E.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum eFace { Left, Right, Up, Down }

public enum eClickable { None, Hotspot, Prop, Character, Inventory }

public interface IQuestClickable
{
	string ScriptName { get; }
	string DisplayName { get; }
	Vector2 LookAtPoint { get; }
	eClickable ClickableType { get; }
}

/// <summary>What characters, props, hotspots and inventory items share: state, and animations.</summary>
[Serializable]
public class QuestObject : IQuestClickable
{
	[NonSerialized] internal string m_scriptName;
	[NonSerialized] internal eClickable m_type;
	[NonSerialized] internal MonoBehaviour m_instance;
	[NonSerialized] internal QuestScript m_script;
	[NonSerialized] readonly List<Action> m_triggers = new List<Action>();
	[NonSerialized] internal string m_playing;
	internal string m_displayName;
	internal bool m_visible = true;
	internal bool m_clickable = true;
	internal Vector2 m_position;
	internal Vector2 m_lookAtPoint;
	internal string m_animation;

	public string ScriptName { get { return m_scriptName; } }
	public string DisplayName { get { return m_displayName; } set { m_displayName = value; } }
	public Vector2 LookAtPoint { get { return m_lookAtPoint; } }
	public eClickable ClickableType { get { return m_type; } }
	public bool Visible { get { return m_visible; } set { m_visible = value; } }
	public bool Clickable { get { return m_clickable; } set { m_clickable = value; } }
	public string Animation { get { return m_animation; } set { m_animation = value; } }
	public MonoBehaviour Instance { get { return m_instance; } }
	public QuestScript GetScript() { return m_script; }

	public Vector2 Position
	{
		get { return m_position; }
		set
		{
			m_position = value;
			m_instance.transform.position = value;
		}
	}

	/// <summary>Fires, in the order set, during the next animation played here; then cleared.</summary>
	public void SetTempAnimationTrigger(string triggerName, Action action)
	{
		m_triggers.Add(action);
	}

	public Coroutine PlayAnimation(string animName)
	{
		var triggers = m_triggers.ToArray();
		m_triggers.Clear();
		m_playing = animName;
		return SystemQuest.Run(Animate(animName, triggers));
	}

	public Coroutine PlayAnimationBlocking(string animName)
	{
		return PlayAnimation(animName);
	}

	public void StopAnimation()
	{
		m_playing = null;
	}

	public Coroutine WaitForAnimation()
	{
		return SystemQuest.Run(WaitWhile(() => m_playing != null));
	}

	IEnumerator Animate(string animName, Action[] triggers)
	{
		yield return SystemQuest.WaitFor(SystemQuest.ANIMATION_TIME / 2f);
		foreach (var trigger in triggers)
		{
			trigger();
		}
		yield return SystemQuest.WaitFor(SystemQuest.ANIMATION_TIME / 2f);
		if (m_playing == animName)
		{
			m_playing = null;
		}
	}

	internal static IEnumerator WaitWhile(Func<bool> condition)
	{
		while (condition())
		{
			yield return null;
		}
	}
}

[Serializable]
public class Character : QuestObject
{
	internal string m_room;
	internal string m_lastRoom;
	internal eFace m_facing = eFace.Down;
	internal bool m_moveable = true;
	internal string m_animIdle = "Idle";
	internal string m_animTalk = "Talk";
	internal List<string> m_inventory = new List<string>();
	internal List<string> m_everHad = new List<string>();
	[NonSerialized] int m_walk;
	[NonSerialized] bool m_walking;
	[NonSerialized] internal int m_talking;

	public string Room { get { return m_room; } set { m_room = value; } }
	public string LastRoom { get { return m_lastRoom; } }
	public eFace Facing { get { return m_facing; } }
	public bool Moveable { get { return m_moveable; } set { m_moveable = value; } }
	public string AnimIdle { get { return m_animIdle; } set { m_animIdle = value; } }
	public string AnimTalk { get { return m_animTalk; } set { m_animTalk = value; } }
	public int FootstepSoundId { get; set; }
	public float Baseline { get; set; }
	public Vector2 TextPositionOverride { get; set; }
	public int ClickableColliderId { get; set; }

	public CharacterSM.eState State
	{
		get
		{
			return m_playing != null ? CharacterSM.eState.Animate : m_walking ? CharacterSM.eState.Walk : m_talking > 0 ? CharacterSM.eState.Talk : CharacterSM.eState.Idle;
		}
	}

	public Coroutine Say(string text, int id = -1)
	{
		return SystemQuest.Run(SystemQuest.Show(this, text));
	}

	public void SetPosition(float x, float y) { Position = new Vector2(x, y); }
	public void SetPosition(Vector2 position) { Position = position; }

	public Coroutine WalkTo(float x, float y, bool anywhere = false)
	{
		return SystemQuest.Run(Walk(new Vector2(x, y), ++m_walk));
	}

	public Coroutine WalkToBackground(float x, float y, bool anywhere = false)
	{
		return WalkTo(x, y, anywhere);
	}

	public Coroutine WalkToClicked(bool forceRun = false)
	{
		var target = SystemQuest.GetClickedPosition();
		return WalkTo(target.x, target.y);
	}

	IEnumerator Walk(Vector2 target, int walk)
	{
		m_walking = true;
		while (m_walk == walk && Position != target)
		{
			Position = Vector2.MoveTowards(Position, target, SystemQuest.WALK_SPEED * Time.deltaTime);
			yield return null;
		}
		m_walking = m_walk != walk;
	}

	public Coroutine Face(eFace direction)
	{
		m_facing = direction;
		return SystemQuest.Run(null);
	}

	public Coroutine Face(Character character) { return Face(character.Position); }
	public Coroutine FaceClicked() { return Face(SystemQuest.GetClickedPosition()); }
	public Coroutine FaceLeft() { return Face(eFace.Left); }
	public Coroutine FaceRight() { return Face(eFace.Right); }
	public Coroutine FaceUp() { return Face(eFace.Up); }
	public Coroutine FaceDown() { return Face(eFace.Down); }

	public Coroutine Face(Vector2 point)
	{
		var delta = point - Position;
		if (delta == Vector2.zero)
		{
			return Face(m_facing);
		}
		return Face(Math.Abs(delta.x) >= Math.Abs(delta.y) ? (delta.x < 0f ? eFace.Left : eFace.Right) : (delta.y < 0f ? eFace.Down : eFace.Up));
	}

	public void AddInventory(Inventory item, float quantity = 1f)
	{
		if (!m_inventory.Contains(item.ScriptName))
		{
			m_inventory.Add(item.ScriptName);
		}
		if (!m_everHad.Contains(item.ScriptName))
		{
			m_everHad.Add(item.ScriptName);
		}
		SystemQuest.OnInventoryChanged();
	}

	public void RemoveInventory(Inventory item, float quantity = 1f)
	{
		m_inventory.Remove(item.ScriptName);
		SystemQuest.OnInventoryChanged();
	}

	public bool HasInventory(Inventory item) { return m_inventory.Contains(item.ScriptName); }
	public bool GetEverHadInventory(Inventory item) { return m_everHad.Contains(item.ScriptName); }
}

[Serializable]
public class Prop : QuestObject { }

[Serializable]
public class Inventory : QuestObject { }

[Serializable]
public class Hotspot : QuestObject
{
	internal bool m_walkable = true;
	internal string m_cursor;
	internal float[] m_area;

	public bool Walkable { get { return m_walkable; } set { m_walkable = value; } }
	public string CursorMouseOverAnim { get { return m_cursor; } set { m_cursor = value; } }

	/// <summary>Whether the character stands inside this hotspot's area; false without one.</summary>
	public bool GetCharacterOnHotspot(Character character)
	{
		var p = character.Position;
		return m_area != null && p.x >= m_area[0] && p.y >= m_area[1] && p.x <= m_area[2] && p.y <= m_area[3];
	}
}

[Serializable]
public class Room
{
	[NonSerialized] internal string m_scriptName;
	[NonSerialized] internal RoomScript m_script;
	[NonSerialized] internal QuestComponent m_instance;
	internal int m_timesVisited;
	internal Dictionary<string, Hotspot> m_hotspots = new Dictionary<string, Hotspot>();
	internal Dictionary<string, Prop> m_props = new Dictionary<string, Prop>();

	public string ShortName { get { return m_scriptName; } }
	/// <summary>True through the whole of the first visit.</summary>
	public bool FirstTimeVisited { get { return m_timesVisited <= 1; } }
	public int ActiveWalkableArea { get; set; }
	public QuestScript GetScript() { return m_script; }
	public MonoBehaviour GetInstance() { return m_instance; }

	public Prop GetProp(string name)
	{
		Prop prop;
		m_props.TryGetValue(name, out prop);
		return prop;
	}

	public Hotspot GetHotspot(string name)
	{
		Hotspot hotspot;
		m_hotspots.TryGetValue(name, out hotspot);
		return hotspot;
	}
}

[Serializable]
public class Gui
{
	[NonSerialized] internal string m_scriptName;
	[NonSerialized] internal QuestComponent m_instance;
	internal bool m_visible = true;

	public MonoBehaviour Instance { get { return m_instance; } }
	public MonoBehaviour GetInstance() { return m_instance; }

	public bool Visible
	{
		get { return m_visible; }
		set
		{
			m_visible = value;
			m_instance.gameObject.SetActive(value);
		}
	}
}

public class QuestSettings
{
	public float TransitionFadeTime = 0.5f;
}

public class QuestCamera
{
	internal Vector2? m_positionOverride;
	internal float m_shake;

	public void SetPositionOverride(float x, float y = 0f, float transitionTime = 0f) { m_positionOverride = new Vector2(x, y); }
	public void ResetPositionOverride(float transitionTime = 0f) { m_positionOverride = null; }
	public void Shake(float intensity, float duration = 0.1f, float falloff = 0.15f) { m_shake = intensity; }
	public QuestCamera GetInstance() { return this; }
	/// <summary>Jumps to where the camera is heading; nothing is drawn here, so there is nothing to move.</summary>
	public void Snap() { }
}

public class QuestCursor
{
	public bool Visible = true;
	public string AnimationNonClickable;
}

namespace UnityQuest
{
	public static class E
	{
		/// <summary>Yielded at the end of a script; it waits one frame.</summary>
		public static readonly object Break = new object();

		public static GlobalScript Script { get { return SystemQuest.Get.m_globalScript; } }
		public static QuestCamera Camera { get { return SystemQuest.Get.m_camera; } }
		public static QuestCursor Cursor { get { return SystemQuest.Get.m_cursor; } }
	}
}
