// Replacement for the UnityQuest framework's system, written from its callers in src/. When it
// starts it finds the game's script classes by name, reads the start data, and enters the first
// room; then it runs the rooms, the click dispatch, the blocking script, and saves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityQuest;

public class SystemQuest : Singleton<SystemQuest>
{
	public const float WALK_SPEED = 200f;
	public const float ANIMATION_TIME = 1f;
	const int SAVE_VERSION = 1;

	/// <summary>Set where play starts from a room's own scene instead of the first room.</summary>
	[SerializeField]
	string m_startRoom = null;

	internal GlobalScript m_globalScript;
	internal QuestCamera m_camera;
	internal QuestCursor m_cursor;
	QuestSettings m_settings;
	List<QuestScript> m_scripts;
	Dictionary<string, Character> m_characters;
	Dictionary<string, Room> m_rooms;
	Dictionary<string, Inventory> m_inventory;
	Dictionary<string, Gui> m_guis;
	Dictionary<string, GameObject> m_spawnables;
	Dictionary<string, int> m_occurrences;
	Character m_player;
	Room m_current;
	IQuestClickable m_mouseOver;
	Inventory m_activeItem;
	Vector2 m_clickedPosition;
	Color m_fadeColor = Color.black;
	bool m_blocked;
	bool m_changingRoom;
	bool m_restoring;

	void Start()
	{
		m_camera = new QuestCamera();
		m_cursor = new QuestCursor();
		m_settings = new QuestSettings();
		m_scripts = new List<QuestScript>();
		m_characters = new Dictionary<string, Character>();
		m_rooms = new Dictionary<string, Room>();
		m_inventory = new Dictionary<string, Inventory>();
		m_guis = new Dictionary<string, Gui>();
		m_spawnables = new Dictionary<string, GameObject>();
		m_occurrences = new Dictionary<string, int>();

		m_globalScript = new GlobalScript();
		m_scripts.Add(m_globalScript);
		foreach (var type in typeof(SystemQuest).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(QuestScript)) && t != typeof(GlobalScript)))
		{
			var script = (QuestScript)Activator.CreateInstance(type);
			m_scripts.Add(script);
			if (script is RoomScript)
			{
				var room = new Room { m_scriptName = type.Name.Substring(4), m_script = (RoomScript)script };
				room.m_instance = NewInstance(type.Name, transform);
				m_rooms[room.m_scriptName] = room;
			}
			else if (script is CharacterScript)
			{
				Add(m_characters, type.Name.Substring(9), eClickable.Character, script, transform).m_instance.gameObject.AddComponent<CharacterComponent>();
			}
			else if (script is InventoryScript)
			{
				Add(m_inventory, type.Name.Substring(9), eClickable.Inventory, script, transform);
			}
		}

		string first = null;
		Room current = null;
		using (var reader = new StreamReader(typeof(SystemQuest).Assembly.GetManifestResourceStream("StartData.txt")))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < 2 || words[0].StartsWith("#"))
				{
					continue;
				}
				var options = words.Where(w => w.Contains('=')).ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => w.Substring(w.IndexOf('=') + 1));
				var parts = words.Where(w => w.StartsWith("+")).Select(w => w.Substring(1)).ToArray();
				foreach (var name in words.Skip(1).Where(w => !w.Contains('=') && !w.StartsWith("+")))
				{
					switch (words[0])
					{
						case "first": first = name; break;
						case "player": m_player = m_characters[name]; break;
						case "room": current = m_rooms[name]; break;
						case "spawnable": m_spawnables[name] = Engine.Prefab(name); break;
						case "character": Configure(m_characters[name], options, parts); break;
						case "hotspot": Configure(Add(current.m_hotspots, name, eClickable.Hotspot, current.m_script, current.m_instance.transform), options, parts); break;
						case "prop": Configure(Add(current.m_props, name, eClickable.Prop, current.m_script, current.m_instance.transform), options, parts); break;
						case "gui":
							var gui = new Gui { m_scriptName = name, m_instance = NewInstance(name, transform) };
							gui.m_instance.gameObject.SetActive(false);
							Configure(gui.m_instance.gameObject, options, parts);
							gui.m_instance.gameObject.SetActive(true);
							m_guis[name] = gui;
							break;
					}
				}
			}
		}

		Call(m_globalScript, "OnGameStart");
		m_player.m_room = string.IsNullOrEmpty(m_startRoom) ? first : m_startRoom;
		StartCoroutine(EnterRoom());
	}

	static QuestComponent NewInstance(string name, Transform parent)
	{
		var obj = new GameObject(name);
		obj.transform.parent = parent;
		return obj.AddComponent<QuestComponent>();
	}

	static T Add<T>(Dictionary<string, T> map, string name, eClickable type, QuestScript script, Transform parent) where T : QuestObject, new()
	{
		T obj;
		if (!map.TryGetValue(name, out obj))
		{
			obj = new T { m_scriptName = name, m_displayName = name, m_type = type, m_script = script, m_instance = NewInstance(name, parent) };
			map[name] = obj;
		}
		return obj;
	}

	static void Configure(QuestObject obj, Dictionary<string, string> options, string[] parts)
	{
		string value;
		obj.m_visible = !options.TryGetValue("visible", out value) || bool.Parse(value);
		obj.m_clickable = !options.TryGetValue("clickable", out value) || bool.Parse(value);
		if (options.TryGetValue("room", out value))
		{
			((Character)obj).m_room = value;
		}
		if (options.TryGetValue("area", out value))
		{
			((Hotspot)obj).m_area = value.Split(',').Select(float.Parse).ToArray();
		}
		Configure(obj.m_instance.gameObject, options, parts);
	}

	/// <summary>Adds the parts ("Type" or "Child/Type"), sets the fields that point at parts ("Type.field=Part"), and the active state.</summary>
	static void Configure(GameObject obj, Dictionary<string, string> options, string[] parts)
	{
		foreach (var part in parts)
		{
			Part(obj, part);
		}
		foreach (var option in options.Where(o => o.Key.Contains('.')))
		{
			var component = Part(obj, option.Key.Substring(0, option.Key.IndexOf('.')));
			var field = component.GetType().GetField(option.Key.Substring(option.Key.IndexOf('.') + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(component, Part(obj, option.Value));
		}
		string active;
		if (options.TryGetValue("active", out active))
		{
			obj.SetActive(bool.Parse(active));
		}
	}

	static Component Part(GameObject obj, string path)
	{
		var slash = path.IndexOf('/');
		if (slash >= 0)
		{
			var name = path.Substring(0, slash);
			var child = Enumerable.Range(0, obj.transform.childCount).Select(i => obj.transform.GetChild(i).gameObject).FirstOrDefault(c => c.name == name);
			if (child == null)
			{
				child = new GameObject(name);
				child.transform.parent = obj.transform;
			}
			return Part(child, path.Substring(slash + 1));
		}
		var type = typeof(SystemQuest).Assembly.GetType(path) ?? typeof(SystemQuest).Assembly.GetType("UnityEngine." + path);
		return obj.GetComponent(type) ?? obj.AddComponent(type);
	}

	void Update()
	{
		if (m_current == null)
		{
			return;
		}
		if (!m_blocked && !m_changingRoom && (m_restoring || m_player.m_room != m_current.ShortName))
		{
			StartCoroutine(EnterRoom());
		}
		Call(m_globalScript, "Update");
		Call(m_current.m_script, "Update");
		if (!GetBlocked())
		{
			UpdateBlocking(m_globalScript);
			UpdateBlocking(m_current.m_script);
		}
	}

	void UpdateBlocking(QuestScript script)
	{
		var routine = Call(script, "UpdateBlocking") as IEnumerator;
		if (routine != null && routine.MoveNext() && routine.Current != E.Break)
		{
			StartBlocking(Sequence(routine.Current, routine));
		}
	}

	/// <summary>Fades out, enters the player's room (or the restored one), fades in, then runs its after-fade scripts as the blocking script.</summary>
	IEnumerator EnterRoom()
	{
		m_changingRoom = true;
		var restoring = m_restoring;
		var room = m_rooms[m_player.m_room];
		yield return FadeOut(m_settings.TransitionFadeTime);
		if (!restoring)
		{
			m_player.m_lastRoom = m_current == null ? null : m_current.ShortName;
			room.m_timesVisited++;
		}
		m_current = room;
		m_mouseOver = null;
		Debug.Log("== " + room.ShortName + " ==");
		if (!restoring)
		{
			Call(m_globalScript, "OnEnterRoom");
			Call(room.m_script, "OnEnterRoom");
		}
		yield return FadeIn(m_settings.TransitionFadeTime);
		m_changingRoom = false;
		m_restoring = false;
		if (restoring)
		{
			m_scripts.ForEach(script => script.OnPostRestore(SAVE_VERSION));
		}
		else
		{
			StartBlocking(Sequence(Call(m_globalScript, "OnEnterRoomAfterFade"), Call(room.m_script, "OnEnterRoomAfterFade")));
		}
	}

	void StartBlocking(IEnumerator routine)
	{
		m_blocked = true;
		StartCoroutine(Block(routine));
	}

	IEnumerator Block(IEnumerator routine)
	{
		yield return routine;
		m_blocked = false;
	}

	static IEnumerator Sequence(params object[] steps)
	{
		foreach (var step in steps.Where(s => s != null))
		{
			yield return step;
		}
	}

	static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>Calls a script's method by name; null where the script has none.</summary>
	static object Call(object target, string method, params object[] args)
	{
		if (target == null)
		{
			return null;
		}
		MethodInfo info;
		if (!s_methods.TryGetValue((target.GetType(), method), out info))
		{
			info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == method);
			s_methods[(target.GetType(), method)] = info;
		}
		return info == null ? null : info.Invoke(target, args.Length == 0 ? null : args);
	}

	// Dispatch: the script's handler by name, else the global script's unhandled reply.

	public static IEnumerator HandleLookAt(IQuestClickable thing) { return Handle(thing, "LookAt"); }
	public static IEnumerator HandleInteract(IQuestClickable thing) { return Handle(thing, "Interact"); }
	public static IEnumerator HandleInventory(IQuestClickable thing, Inventory item) { return Handle(thing, "UseInv", item); }

	static IEnumerator Handle(IQuestClickable thing, string verb, params object[] item)
	{
		var args = new object[] { thing }.Concat(item).ToArray();
		var method = "On" + verb;
		if (thing.ClickableType == eClickable.Character)
		{
			args = item;
		}
		else
		{
			method += thing.ClickableType == eClickable.Inventory ? "Inventory" : thing.ClickableType + thing.ScriptName;
		}
		return (IEnumerator)(Call(((QuestObject)thing).m_script, method, args) ?? Call(Get.m_globalScript, "Unhandled" + verb, new object[] { thing }.Concat(item).ToArray()));
	}

	// The host's mouse: what it is over, and its clicks.

	public static void SetMouseOver(IQuestClickable thing) { Get.m_mouseOver = thing; }
	public static IQuestClickable GetMouseOverClickable() { return Get.m_mouseOver; }
	public static string GetMouseOverDisplayName() { return Get.m_mouseOver == null ? string.Empty : Get.m_mouseOver.DisplayName; }
	internal static Vector2 GetClickedPosition() { return Get.m_clickedPosition; }

	/// <summary>Left click: use the selected item on the thing, or interact; right click: look. Ignored while blocked.</summary>
	public static bool Click(IQuestClickable thing, bool rightButton)
	{
		var quest = Get;
		if (GetBlocked())
		{
			return false;
		}
		var item = quest.m_activeItem;
		quest.m_activeItem = null;
		quest.m_mouseOver = thing;
		quest.m_clickedPosition = ((QuestObject)thing).m_position;
		quest.StartBlocking(rightButton ? HandleLookAt(thing) : item != null ? HandleInventory(thing, item) : HandleInteract(thing));
		return true;
	}

	/// <summary>A click on the floor: the room's OnWalkTo, then the player walks there if he can.</summary>
	public static bool ClickFloor(Vector2 position)
	{
		var quest = Get;
		if (GetBlocked())
		{
			return false;
		}
		quest.m_activeItem = null;
		quest.m_clickedPosition = position;
		quest.StartBlocking(quest.WalkToFloor(position));
		return true;
	}

	IEnumerator WalkToFloor(Vector2 position)
	{
		yield return Call(m_current.m_script, "OnWalkTo");
		if (m_player.Moveable)
		{
			yield return m_player.WalkTo(position.x, position.y);
		}
	}

	/// <summary>A click on an inventory item: left selects it for use, right looks at it.</summary>
	public static void OnInventoryClick(Inventory item, bool rightButton)
	{
		if (GetBlocked())
		{
			return;
		}
		if (rightButton)
		{
			Get.m_mouseOver = item;
			Get.StartBlocking(HandleLookAt(item));
		}
		else
		{
			Get.m_activeItem = item;
		}
	}

	/// <summary>The Inventory GUI holds a child carrying GuiInventoryItem for each item the player holds.</summary>
	internal static void OnInventoryChanged()
	{
		var bar = Get.m_guis["Inventory"].m_instance.transform;
		foreach (var child in Enumerable.Range(0, bar.childCount).Select(bar.GetChild).ToArray())
		{
			Destroy(child.gameObject);
		}
		foreach (var name in Get.m_player.m_inventory)
		{
			var item = new GameObject(name);
			item.transform.parent = bar;
			item.AddComponent<GuiInventoryItem>();
		}
	}

	public static bool GetBlocked()
	{
		var quest = Get;
		return quest.m_blocked || quest.m_changingRoom || quest.m_restoring || (quest.m_current != null && quest.m_player.m_room != quest.m_current.ShortName);
	}

	// Lookups, for the game's C, I, R and G and for the host.

	public static Character GetCharacter(string name) { return Get.m_characters[name]; }
	public static Character GetPlayer() { return Get.m_player; }
	public static Inventory GetInventory(string name) { return Get.m_inventory[name]; }
	public static Room GetRoom(string name) { return Get.m_rooms[name]; }
	public static Room GetCurrentRoom() { return Get.m_current; }
	public static Gui GetGui(string name) { return Get.m_guis[name]; }
	public static QuestSettings GetSettings() { return Get.m_settings; }
	public static GameObject GetSpawnablePrefab(string name) { return Get.m_spawnables[name]; }

	/// <summary>The visible, clickable things of the current room: characters, then hotspots, then props.</summary>
	public static IEnumerable<QuestObject> GetClickables()
	{
		var quest = Get;
		return quest.m_characters.Values.Where(c => c.m_room == quest.m_current.ShortName).Cast<QuestObject>()
			.Concat(quest.m_current.m_hotspots.Values).Concat(quest.m_current.m_props.Values)
			.Where(o => o.m_visible && o.m_clickable && o.m_instance.gameObject.activeInHierarchy);
	}

	// Occurrences: how often something has happened.

	public static bool FirstOccurance(string key) { return Occurrance(key) == 0; }

	public static int Occurrance(string key)
	{
		var count = GetOccuranceCount(key);
		Get.m_occurrences[key] = count + 1;
		return count;
	}

	public static int GetOccuranceCount(string key)
	{
		int count;
		Get.m_occurrences.TryGetValue(key, out count);
		return count;
	}

	// Actions: each starts when called; yielding what it returns waits for its end.

	internal static Coroutine Run(IEnumerator routine)
	{
		return Get.StartCoroutine(routine ?? Sequence());
	}

	public static Coroutine Display(string text, int id = -1)
	{
		return Run(Show(null, text));
	}

	/// <summary>Shows a line for a time that grows with its length, and writes it to the log once.</summary>
	internal static IEnumerator Show(Character speaker, string text)
	{
		if (speaker != null)
		{
			speaker.m_talking++;
		}
		Debug.Log(speaker == null ? text : speaker.ScriptName + ": " + text);
		yield return WaitFor(0.5f + text.Length * 0.02f);
		if (speaker != null)
		{
			speaker.m_talking--;
		}
	}

	internal static IEnumerator WaitFor(float seconds)
	{
		var end = Time.time + seconds;
		while (Time.time < end - 0.001f)
		{
			yield return null;
		}
	}

	public static Coroutine Wait(float seconds) { return Run(WaitFor(seconds)); }
	public static Coroutine WaitSkip(float seconds) { return Wait(seconds); }

	// Fades and cutscenes: nothing is drawn here, so a fade is its time passing, and there is no skip to offer.

	public static Color FadeColor { get { return Get.m_fadeColor; } set { Get.m_fadeColor = value; } }
	public static Coroutine FadeOut(float time, bool skippable = false) { return Wait(time); }
	public static Coroutine FadeIn(float time, bool skippable = false) { return Wait(time); }
	public static void StartFadeOut(float time) { FadeOut(time); }
	public static void StartFadeIn(float time) { FadeIn(time); }
	public static void StartCutscene() { }
	public static void EndCutscene() { }

	// Saves: everything scripts change, as JSON under Application.persistentDataPath.

	static string SavePath(int slot)
	{
		return Path.Combine(Application.persistentDataPath, "Save" + slot + ".json");
	}

	/// <summary>The slot's data, or null where it holds no save.</summary>
	public static JsonNode GetSaveSlotData(int slot)
	{
		return File.Exists(SavePath(slot)) ? JsonNode.Parse(File.ReadAllText(SavePath(slot))) : null;
	}

	public static void Save(int slot)
	{
		var quest = Get;
		var data = new JsonObject
		{
			["characters"] = Write(quest.m_characters),
			["rooms"] = Write(quest.m_rooms),
			["guis"] = Write(quest.m_guis),
			["occurrences"] = Write(quest.m_occurrences),
			["scripts"] = new JsonObject(quest.m_scripts.Select(s => new KeyValuePair<string, JsonNode>(s.GetType().Name, Write(s)))),
		};
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath(slot), data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
	}

	/// <summary>Brings the saved state back; the saved room is entered once the running script ends, then OnPostRestore runs.</summary>
	public static void RestoreSave(int slot)
	{
		var quest = Get;
		var data = GetSaveSlotData(slot);
		if (data == null)
		{
			return;
		}
		Read(data["characters"], quest.m_characters.GetType(), quest.m_characters);
		Read(data["rooms"], quest.m_rooms.GetType(), quest.m_rooms);
		Read(data["guis"], quest.m_guis.GetType(), quest.m_guis);
		Read(data["occurrences"], quest.m_occurrences.GetType(), quest.m_occurrences);
		quest.m_scripts.ForEach(s => Read(data["scripts"][s.GetType().Name], s.GetType(), s));
		foreach (var gui in quest.m_guis.Values)
		{
			gui.Visible = gui.m_visible;
		}
		OnInventoryChanged();
		quest.m_activeItem = null;
		quest.m_restoring = true;
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (var t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
				{
					yield return field;
				}
			}
		}
	}

	static JsonNode Write(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is string)
		{
			return JsonValue.Create((string)value);
		}
		if (value is bool)
		{
			return JsonValue.Create((bool)value);
		}
		if (value is Enum || value.GetType().IsPrimitive)
		{
			return JsonValue.Create(Convert.ToDouble(value));
		}
		if (value is IDictionary)
		{
			var map = new JsonObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				map[entry.Key.ToString()] = Write(entry.Value);
			}
			return map;
		}
		if (value is IEnumerable)
		{
			return new JsonArray(((IEnumerable)value).Cast<object>().Select(Write).ToArray());
		}
		var obj = new JsonObject();
		foreach (var field in Fields(value.GetType()))
		{
			obj[field.Name] = Write(field.GetValue(value));
		}
		return obj;
	}

	/// <summary>Reads a value back; objects and maps already there are filled in place, so references to them hold.</summary>
	static object Read(JsonNode node, Type type, object existing)
	{
		if (node == null)
		{
			return null;
		}
		if (type == typeof(string))
		{
			return node.GetValue<string>();
		}
		if (type == typeof(bool))
		{
			return node.GetValue<bool>();
		}
		if (type.IsEnum)
		{
			return Enum.ToObject(type, (int)node.GetValue<double>());
		}
		if (type.IsPrimitive)
		{
			return Convert.ChangeType(node.GetValue<double>(), type);
		}
		if (type.IsArray)
		{
			var items = node.AsArray();
			var array = Array.CreateInstance(type.GetElementType(), items.Count);
			for (int i = 0; i < items.Count; ++i)
			{
				array.SetValue(Read(items[i], type.GetElementType(), null), i);
			}
			return array;
		}
		if (typeof(IDictionary).IsAssignableFrom(type))
		{
			var map = (IDictionary)(existing ?? Activator.CreateInstance(type));
			var saved = node.AsObject();
			foreach (var key in map.Keys.Cast<string>().Where(k => !saved.ContainsKey(k)).ToArray())
			{
				map.Remove(key);
			}
			foreach (var pair in saved)
			{
				map[pair.Key] = Read(pair.Value, type.GetGenericArguments()[1], map.Contains(pair.Key) ? map[pair.Key] : null);
			}
			return map;
		}
		if (typeof(IList).IsAssignableFrom(type))
		{
			var list = (IList)Activator.CreateInstance(type);
			foreach (var item in node.AsArray())
			{
				list.Add(Read(item, type.GetGenericArguments()[0], null));
			}
			return list;
		}
		var obj = existing ?? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		foreach (var field in Fields(type).Where(f => node.AsObject().ContainsKey(f.Name)))
		{
			field.SetValue(obj, Read(node[field.Name], field.FieldType, field.GetValue(obj)));
		}
		return obj;
	}
}
