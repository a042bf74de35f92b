using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through the console player and sends it commands, as a player would. Each test
/// gets saves of its own, away from the user's.
/// </summary>
public abstract class GameTest : System.IDisposable
{
	protected ConsolePlayer Player;

	protected GameTest()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory("quest-tests").FullName;
	}

	public void Dispose()
	{
		Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>Boots in the room (or the first room), plays the commands, and gives back every line printed.</summary>
	protected List<string> Boot(string room, params string[] commands)
	{
		Player = new ConsolePlayer(room);
		Play(commands);
		return Player.Lines.ToList();
	}

	/// <summary>Plays the commands and gives back the lines they printed, less the crime scene's random sparks.</summary>
	protected List<string> Play(params string[] commands)
	{
		return commands.SelectMany(command => Player.Run(command)).Where(line => line != "[sound Zap]").ToList();
	}

	protected static string[] Then(string[] before, params string[] after)
	{
		return before.Concat(after).ToArray();
	}

	protected static void Before(List<string> lines, string first, string second)
	{
		Assert.Contains(first, lines);
		Assert.Contains(second, lines);
		Assert.True(lines.IndexOf(first) < lines.LastIndexOf(second), first + " comes before " + second);
	}

	// The story, in the order a player goes through it.
	protected static readonly string[] ToOffice = { "use BtnStart", "use BtnStart" };
	protected static readonly string[] ToRiftZone = Then(ToOffice, "use Exit", "use Note", "use Window", "use RoboDog", "use RoboDog on Window", "use Window");
	protected static readonly string[] ToCrimeScene = Then(ToRiftZone, "use ToCrimeScene");
	protected static readonly string[] PowerOff = Then(ToCrimeScene, "use Axe", "use ToRiftZone", "use Axe on Powerboard");
	protected static readonly string[] DroneSmashed = Then(PowerOff, "use ToOffice", "use Drone", "use Axe on CornerMachine", "use Drone", "use Axe on Drone");
	protected static readonly string[] SignPlaced = Then(DroneSmashed, "use Toolbox", "use Sign", "use Window", "use Sign on Stent");
	protected static readonly string[] DoorPropped = Then(SignPlaced, "use Stent", "use Spanner on Stent");
	protected static readonly string[] SlackbodAlive = Then(DoorPropped, "use Slackbod", "use Slackbod");
	protected static readonly string[] LightsOut = Then(SlackbodAlive, "use Wrench");
}
