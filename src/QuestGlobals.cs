using UnityEngine;

namespace UnityQuest
{
	/// <summary>
	/// The game's characters, by name; Player is the one the player controls.
	/// </summary>
	public static class C
	{
		public static Character Jon { get { return SystemQuest.GetCharacter("Jon"); } }
		public static Character Juice { get { return SystemQuest.GetCharacter("Juice"); } }
		public static Character Stent { get { return SystemQuest.GetCharacter("Stent"); } }
		public static Character Drone { get { return SystemQuest.GetCharacter("Drone"); } }
		public static Character Slackbod { get { return SystemQuest.GetCharacter("Slackbod"); } }
		public static Character RoboDog { get { return SystemQuest.GetCharacter("RoboDog"); } }
		public static Character Player { get { return SystemQuest.GetPlayer(); } }

		/// <summary>
		/// Narration: a line with no speaker.
		/// </summary>
		public static Coroutine Display(string text, int id)
		{
			return SystemQuest.Display(text, id);
		}
	}

	/// <summary>
	/// The game's inventory items, by name.
	/// </summary>
	public static class I
	{
		public static Inventory Axe { get { return SystemQuest.GetInventory("Axe"); } }
		public static Inventory Matchbook { get { return SystemQuest.GetInventory("Matchbook"); } }
		public static Inventory RoboDog { get { return SystemQuest.GetInventory("RoboDog"); } }
		public static Inventory Sign { get { return SystemQuest.GetInventory("Sign"); } }
		public static Inventory Spanner { get { return SystemQuest.GetInventory("Spanner"); } }
	}

	/// <summary>
	/// The game's rooms, by name; Current is the one the player is in.
	/// </summary>
	public static class R
	{
		public static Room Current { get { return SystemQuest.GetCurrentRoom(); } }
		public static Room Office { get { return SystemQuest.GetRoom("Office"); } }
		public static Room CrimeScene { get { return SystemQuest.GetRoom("CrimeScene"); } }
	}

	/// <summary>
	/// The game's GUIs, by name.
	/// </summary>
	public static class G
	{
		public static Gui InfoBar { get { return SystemQuest.GetGui("InfoBar"); } }
		public static Gui Inventory { get { return SystemQuest.GetGui("Inventory"); } }
		public static Gui Toolbar { get { return SystemQuest.GetGui("Toolbar"); } }
	}
}
