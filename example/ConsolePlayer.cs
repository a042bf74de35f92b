// The console player: Unity's part of the game. It loads the start scene, runs frames, and turns
// typed commands into clicks and keys; printed lines stand for the screen and the speakers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityQuest;

public class ConsolePlayer
{
	static ConsolePlayer s_current;

	/// <summary>Everything printed so far.</summary>
	public readonly List<string> Lines = new List<string>();
	readonly Action<string> m_output;
	bool m_quit;

	static ConsolePlayer()
	{
		Application.logMessageReceived += (condition, stackTrace, type) => s_current?.Print(condition);
	}

	/// <summary>Loads the start scene and runs frames until the first room is entered and nothing blocks.</summary>
	public ConsolePlayer(string room = null, Action<string> output = null)
	{
		Engine.Reset();
		s_current = this;
		m_output = output;

		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<PixelBoy>();

		var quest = Engine.Prefab("SystemQuest").AddComponent<SystemQuest>();
		Set(quest, "m_startRoom", room);
		var game = Engine.Prefab("SystemGame").AddComponent<SystemGame>();
		Set(game, "m_gameCamera", camera.GetComponent<Camera>());
		var systems = new List<Component> { quest, Engine.Prefab("SystemAudio").AddComponent<SystemAudio>(), game, Engine.Prefab("Constants").AddComponent<Constants>() };

		var main = new GameObject("SystemMain");
		main.SetActive(false);
		Set(main.AddComponent<SystemMain>(), "m_systems", systems);
		main.SetActive(true);
		Settle();
	}

	/// <summary>True once the game has quit or the player typed quit.</summary>
	public bool Ended { get { return m_quit || Application.hasQuit; } }

	/// <summary>Sets a serialized field, as loading a scene would.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>Runs one command, then frames until nothing blocks; gives back the lines it printed.</summary>
	public List<string> Run(string command)
	{
		var start = Lines.Count;
		var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "show": Show(); break;
			case "look" when words.Length > 1: Click(words[1], true); break;
			case "use":
				if (words.Length == 4 && words[2] == "on" && !ClickItem(words[1], false))
				{
					Print("You don't have " + words[1]);
					break;
				}
				Click(words.Last(), false);
				break;
			case "walk" when Numbers(words, 2): SystemQuest.ClickFloor(new Vector2(Number(words[1]), Number(words[2]))); break;
			case "hover": SystemQuest.SetMouseOver(words.Length > 1 ? Find(words[1]) : null); break;
			case "key" when words.Length > 1 && words[1].Split('+').All(key => Enum.TryParse<KeyCode>(key, out _)): Engine.HoldKeys(words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray()); break;
			case "wait" when Numbers(words, 1):
				for (var end = Time.time + Number(words[1]); Time.time < end && !Ended;)
				{
					Engine.Frame();
				}
				break;
			case "save": SystemQuest.Save(1); break;
			case "quit": m_quit = true; break;
			default: Print("Unknown command: " + command); break;
		}
		Settle();
		return Lines.GetRange(start, Lines.Count - start);
	}

	void Settle()
	{
		do
		{
			Engine.Frame();
		}
		while (SystemQuest.GetBlocked() && !Ended);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>True when the command has the count of numbers it needs after its name.</summary>
	static bool Numbers(string[] words, int count)
	{
		return words.Length > count && words.Skip(1).Take(count).All(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
	}

	void Print(string line)
	{
		Lines.Add(line);
		m_output?.Invoke(line);
	}

	static QuestObject Find(string name)
	{
		return SystemQuest.GetClickables().FirstOrDefault(thing => thing.ScriptName == name);
	}

	static IEnumerable<GameObject> Items()
	{
		var bar = G.Inventory.Instance.transform;
		return Enumerable.Range(0, bar.childCount).Select(i => bar.GetChild(i).gameObject);
	}

	void Click(string name, bool rightButton)
	{
		var thing = Find(name);
		if (thing != null)
		{
			SystemQuest.Click(thing, rightButton);
		}
		else if (!ClickItem(name, rightButton))
		{
			Print("There's no " + name + " here");
		}
	}

	/// <summary>A click on an inventory item, sent to its GuiInventoryItem as the event system would.</summary>
	bool ClickItem(string name, bool rightButton)
	{
		var item = Items().FirstOrDefault(i => i.name == name);
		if (item != null)
		{
			var button = rightButton ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
			item.GetComponent<GuiInventoryItem>().OnPointerClick(new PointerEventData { button = button, pointerPress = item });
		}
		return item != null;
	}

	void Show()
	{
		Print("Room: " + R.Current.ShortName);
		foreach (var thing in SystemQuest.GetClickables())
		{
			Print("  " + thing.ScriptName + (thing.DisplayName != thing.ScriptName ? " (" + thing.DisplayName + ")" : string.Empty));
		}
		Print("Inventory: " + string.Join(", ", Items().Select(i => i.name)));
		var text = G.InfoBar.Instance.GetComponentInChildren<QuestText>();
		Print("Info bar: " + (text != null ? text.text : string.Empty));
	}
}
