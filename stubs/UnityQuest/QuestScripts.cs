// Replacement for the UnityQuest framework's script bases, written from their callers in src/.
// The framework finds each script class by name and keeps one instance of it for the game.

public class QuestScript
{
	/// <summary>A prop of the current room, or null.</summary>
	public static Prop Prop(string name)
	{
		return SystemQuest.GetCurrentRoom().GetProp(name);
	}

	/// <summary>A hotspot of the current room, or null.</summary>
	public static Hotspot Hotspot(string name)
	{
		return SystemQuest.GetCurrentRoom().GetHotspot(name);
	}

	/// <summary>Called on every script once a save has been restored.</summary>
	public virtual void OnPostRestore(int version)
	{
	}
}

public class RoomScript : QuestScript { }

public class CharacterScript : QuestScript { }

public class InventoryScript : QuestScript { }

public class GuiScript : QuestScript { }
