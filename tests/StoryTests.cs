/*
 * Plays the story through the console player and checks the printed dialogue, sound markers, room
 * headers, inventory and eProgress stage. Most tests boot from the title and replay one of
 * GameTest's cumulative command arrays to reach a stage, then play the commands under check.
 * Scenery checks boot straight into a named room and skip the story. Several tests call Boot more
 * than once: each call makes a fresh ConsolePlayer, but the test keeps one temporary save folder,
 * so a save written under one boot is seen by the next. Order is checked with Before, which
 * compares the first line's first index against the second line's last index.
 */
using System.Linq;
using UnityEngine;
using UnityQuest;
using Xunit;

/// <summary>The story, played through the console player from the title to the ending.</summary>
public class StoryTests : GameTest
{
	[Fact]
	public void BootClonesTheSystemsOnceAndPlaysTheTitle()
	{
		var lines = Boot(null);
		var systems = SystemMain.Instance.transform;
		// The four system objects must be the only children, in exactly this order, so a second
		// clone of any of them fails the check.
		Assert.Equal(new[] { "SystemQuest", "SystemAudio", "SystemGame", "Constants" }, Enumerable.Range(0, systems.childCount).Select(i => systems.GetChild(i).name));
		// The title's ambience starts before its music.
		Before(lines, "[sound AmbientOfficeTitle]", "[music MusicWhimsicalCriminal]");
		Assert.Equal("TitlePC", R.Current.ShortName);
		Assert.True(R.Current.GetHotspot("BtnStart").Clickable);
		// The save folder is new and empty, so Load stays unclickable.
		Assert.False(R.Current.GetHotspot("BtnLoad").Clickable);
	}

	[Fact]
	public void TitlePCShowsTheTutorialThenEntersTheOffice()
	{
		Boot(null, "use BtnStart");
		// The first Start press only relabels the button for the tutorial. This is why ToOffice
		// presses BtnStart twice.
		Assert.Contains("  BtnStart (Got it!)", Play("show"));
		var lines = Play("use BtnStart");
		// The title music is stopped before the office header prints.
		Before(lines, "[stop MusicWhimsicalCriminal]", "== Office ==");
	}

	[Fact]
	public void TitleMenuWithoutASaveStartsANewGame()
	{
		// The Title menu room, unlike TitlePC, offers Restart in place of Start when no save
		// exists.
		var shown = Boot("Title", "show");
		Assert.Contains("  BtnRestart (Start New Game)", shown);
		Assert.DoesNotContain("  BtnStart", shown);
		// Hovering a menu button prints nothing but the select sound.
		Assert.Equal(new[] { "[sound MenuSelect]" }, Play("hover BtnQuit"));
		Assert.Contains("== Office ==", Play("use BtnRestart"));
		Assert.True(G.InfoBar.Visible && G.Inventory.Visible);
	}

	[Fact]
	public void TitleMenuWithASaveContinuesItAndQuits()
	{
		// This boot writes a save after the office door is used, and the next Boot in this test
		// reads it.
		Boot(null, Then(ToOffice, "use Exit", "save"));
		var shown = Boot("Title", "show");
		Assert.Contains("  BtnStart (Continue Existing Game)", shown);
		Assert.Contains("  BtnRestart", shown);
		Assert.Contains("== Office ==", Play("use BtnStart"));
		// The hotspot keeps the Door name that using Exit gave it, which shows the save restored
		// it.
		Assert.Equal("Door", R.Office.GetHotspot("Exit").DisplayName);
		// Quit is pressed only after the office is entered, and there it does not end the player.
		// Only the Title room's Quit sets Ended.
		Play("use BtnQuit");
		Assert.False(Player.Ended);
		Boot("Title", "use BtnQuit");
		Assert.True(Player.Ended);
	}

	[Fact]
	public void OfficeIntroPlaysOnTheFirstVisitFromTheTitle()
	{
		var lines = Boot(null, ToOffice);
		Before(lines, "The year is the year two thousand and seventeen...", "...of the future");
		Before(lines, "Stent: Murphy, just get down here!", "Receiver jangling in protest as I slammed it home, I pushed myself up from my neurofoam cyber-chair");
		// Jon's line must be the very last one the intro prints.
		Assert.Equal("Jon: Right, Time to go crime-solve a crime!", lines.Last());
	}

	[Theory]
	[InlineData("Office", "look DeskName", "Jon: I bought this as a present for D.I. Stent one time")]
	[InlineData("Office", "use Desk", "Jon: Ain't been able to get into my desk since I glued the drawers shut")]
	[InlineData("Office", "look DeskMachine", "Jon: It makes breakfast pastries")]
	[InlineData("Office", "use FilingCabinets", "I preferred to keep my files scattered over the floor and desk")]
	[InlineData("Office", "look Phone", "Cutting edge tech from neo-qubec, allowing inter-locational comms")]
	[InlineData("Office", "use Potplant", "The synthetic plant had no need of human comfort")]
	[InlineData("Office", "look CyborgHead", "An old slackbod head sat on the cabinet, stripped of parts")]
	[InlineData("Office", "use Keyboard", "Jon: No time for memeing the W's now, I got a case to solve!")]
	[InlineData("Office", "use Globe", "Casually I leaned upon the globe, fell over as it spun beneath my hand, and quickly stood up again")]
	[InlineData("Office", "use Typewriter", "The ribbon was dry")]
	[InlineData("Office", "look Pictures", "He offered to give me a dollar as a reward. It was at that moment when I knew I had discovered my calling")]
	[InlineData("Office", "use Folder", "I had no use for old case files")]
	[InlineData("Office", "use Drawers", "Jon: The drawers are just painted on dood")]
	[InlineData("Office", "look HatRack", "From the hat rack hung my standard issue service fedora")]
	[InlineData("Office", "look BoxB", "Boxes of old case files sat moldering on the floor")]
	[InlineData("Office", "look Cyberjack", "Jon: My trusty Cyber-Jack. It's where I boogie-board the meme waves!")]
	[InlineData("RiftZone", "look Poster", "Faded poster for Nu-mod outfit 'Louie D and the Weatheralls'")]
	[InlineData("RiftZone", "use Door", "Jon: No way am I getting in there")]
	[InlineData("RiftZone", "use Drone", "Jon: Looks like it's been stripped of parts already")]
	[InlineData("RiftZone", "use Light", "Jon: Can't reach")]
	[InlineData("RiftZone", "look Taxi", "Travelling by hover-taxi was quicker than by hover-bike, and didn't require you to tuck your pants into your sock to avoid getting hover-bike-chain grease on your leg")]
	[InlineData("RiftZone", "use Tape2", "Stent: Delilah's beard Murphy! Leave that alone!")]
	public void SceneryAnswers(string room, string command, string line)
	{
		Boot(room);
		Assert.Contains(line, Play(command));
	}

	[Fact]
	public void OfficeCouchAndFanAnswerInFull()
	{
		Boot("Office");
		// The first couch search finds the candy. The second prints exactly two lines, so the find
		// happens once.
		Assert.Contains("An old Jolly rancher.  Exterior thick with grit and old bits of hair", Play("use Couch"));
		Assert.Equal(new[] { "I ran my hand down the back of the couch", "Nothing" }, Play("use Couch"));
		// The fan's look prints exactly five lines.
		Assert.Equal(5, Play("look CielingFan").Count);
	}

	[Fact]
	public void EscapeThroughTheWindow()
	{
		Boot("Office");
		Assert.Contains("Jon: No reason to open the windows", Play("use Window"));
		Assert.Contains("Jon: No reason to call anyone", Play("use Phone"));
		// Using the door slides a note in. After that, the hotspot reads Door in the show listing,
		// and the phone and window give new replies.
		Assert.Contains("[sound PaperSlide]", Play("use Exit"));
		Assert.Contains("  Exit (Door)", Play("show"));
		Assert.Contains("PS. The room is slowly filling with neurotoxin", Play("use Note"));
		Assert.Contains("Jon: No dice! By the time help arrived my lungs would be bleeding out my eye holes!", Play("use Phone"));
		Assert.Contains("Jon: I could just smash it with a big-ass brick", Play("use Window"));
		// The robodog has to be picked up before it can be thrown. The smashed window then leads
		// to the RiftZone.
		Assert.Contains("[inventory: RoboDog]", Play("use RoboDog"));
		Assert.Contains("Shards of glass twinkle in the polluted air as they race Button's head unit to the cyber-street below", Play("use RoboDog on Window"));
		Assert.Contains("== RiftZone ==", Play("use Window"));
	}

	[Fact]
	public void RoboDogChatsThenShufflesHisNineLines()
	{
		Boot("Office");
		// Three exchanges come first. Only after them does use switch to his shuffled lines.
		Assert.Contains("Jon: It's Button, the lovable robopup!", Play("use RoboDog"));
		Assert.Contains("Jon: Yeah nah, I'm not really feelin' it, y'know?", Play("look RoboDog"));
		Assert.Contains("Jon: Naaaaahhh", Play("use RoboDog"));
		// Only the first RoboDog line of each use is taken. Nine uses must give nine different
		// lines, so none repeats within the round.
		var lines = Enumerable.Range(0, 9).Select(i => Play("use RoboDog").First(l => l.StartsWith("RoboDog: "))).ToList();
		Assert.Equal(9, lines.Distinct().Count());
		Play("use Exit", "use Note", "use Window", "use RoboDog");
		// His look text changes once he is in the inventory, and again after he is thrown.
		Assert.Contains("Jon: I should really throw this junk out", Play("look RoboDog"));
		Play("use RoboDog on Window");
		Assert.Contains("Jon: Poor button", Play("look RoboDog"));
	}

	[Fact]
	public void WinstonAndTheDrone()
	{
		Boot(null, ToOffice);
		// Winston has one reply at the start and another after the power is off, so two boots
		// cover both stages.
		Assert.Contains("Jon: Yo, Winston! I'm going out, want something?", Play("use CornerMachine"));
		Boot(null, PowerOff);
		Play("use ToOffice");
		Assert.Contains("Jon: Are you sulking again?", Play("use CornerMachine"));
		// The drone is outside, so the axe can't reach it until Winston is smashed.
		Assert.Contains("Jon: I can't reach him while he's out there", Play("use Axe on Drone"));
		Assert.Contains("Jon: Say, that sign on his head looks like it could be useful!", Play("look Drone"));
		Assert.Contains("Drone: BZZT - INTERFERRING WITH CITY MAINTENANCE IS PUNISHABLE BY MANDITORY REALITY TELEVISION PARTICIPATION", Play("use Drone"));
		Assert.Contains("Drone: BZZT - INTERIOR REPAIRS NOT REQUIRED", Play("use Drone"));
		// Smashing Winston shows the smashed prop, spawns a spark effect clone, and makes the
		// drone come in for repairs.
		Assert.Contains("Jon: Huh. Didn't <i>feel</i> like murder...", Play("use Axe on CornerMachine"));
		Assert.True(R.Office.GetProp("CornerMachineSmashed").Visible);
		Assert.NotNull(GameObject.Find("EffectAxeSparks(Clone)"));
		Assert.Contains("Drone: BZZT - RELOCATING FOR PRIORITY REPAIR", Play("use Drone"));
		// The axe is spent on the drone: Jon loses it, and the smashed drone, its sign and a
		// toolbox appear.
		Assert.Contains("Jon: My poor poor axe!", Play("use Axe on Drone"));
		Assert.Contains("  Toolbox", Play("show"));
		Assert.False(C.Jon.HasInventory(I.Axe));
		Assert.True(R.Office.GetProp("DroneSmashed").Visible && R.Office.GetProp("Sign").Visible);
		Assert.Contains("[inventory: Spanner]", Play("use Toolbox"));
		// The second toolbox use gives only the description, because the spanner is handed out
		// once.
		Assert.Equal(new[] { "The drone's toolbox lay forgotten on the floor" }, Play("use Toolbox"));
		Assert.Contains("Jon: That doesn't need a warning sign", Play("use Sign", "use Sign on CornerMachine"));
	}

	[Fact]
	public void RiftZoneArrivals()
	{
		var lines = Boot(null, ToRiftZone);
		Before(lines, "Stepping out onto the window sill, I hailed a hover-taxi, because it's the future", "Juice: I'll take you to the body");
		// Juice is already in the crime scene when Jon first arrives.
		Assert.Equal("CrimeScene", C.Juice.Room);
		Play("use ToCrimeScene", "use ToRiftZone");
		// Coming back from the crime scene always puts Jon at this one position.
		Assert.Equal(new Vector2(397, -54), C.Jon.Position);
		Play("use ToOffice");
		// A second taxi trip plays the taxi sound but skips the first arrival's narration.
		lines = Play("use Window");
		Assert.Contains("[sound TaxiEnter]", lines);
		Assert.DoesNotContain("Stepping out onto the window sill, I hailed a hover-taxi, because it's the future", lines);
	}

	[Fact]
	public void RiftZoneBollardsDroneAndTapeChangeOverTime()
	{
		Boot(null, ToCrimeScene);
		Play("use Axe", "use ToRiftZone");
		Assert.Contains("Jon: Everyone loves a bollard!", Play("look Bollard2"));
		Assert.Contains("Hours later I was able to uncurl from fetal position and stand again", Play("use Bollard"));
		Assert.Contains("Jon: Not a fan of bollards", Play("use Bollard2"));
		// The first drone look has Jon's remark. Later looks give only the narration.
		Assert.Contains("Jon: Bloody sky-spam!", Play("look Drone"));
		Assert.Equal(new[] { "Crashed drone-copter lay abandoned in the street" }, Play("look Drone"));
		Assert.Contains("Jon: The axe is too blunt to cut through", Play("use Axe on Tape"));
		// Once the sign is placed, the tape gives a different reply.
		Boot(null, SignPlaced);
		Assert.Contains("Jon: Balls! Can't get it off with my bare hands", Play("use Tape"));
	}

	[Fact]
	public void TaxiTakesJonToTheOffice()
	{
		Boot(null, ToRiftZone);
		var lines = Play("use Taxi");
		Before(lines, "I clambered into the taxi, yelling the address of my office over blown speakers that screeched out distorted bolly-dub", "== Office ==");
	}

	[Fact]
	public void AxeSmashesThePowerboard()
	{
		Boot(null, Then(ToCrimeScene, "use Axe", "use ToRiftZone"));
		var lines = Play("use Axe on Powerboard");
		Before(lines, "Jon: Wiieew!", "Jon: Blizzard! That should take care of the power inside!");
		// The powerboard stage is set directly, and both smashed props show through
		// QuestScript.Prop in the current room.
		Assert.Equal(eProgress.PowerOff, E.Script.m_progress);
		Assert.True(QuestScript.Prop("PowerboardSmashed").Visible && QuestScript.Prop("DoorSlammed").Visible);
		Assert.Contains("  Powerboard (Ex-Powerboard)", Play("show"));
		// With the door slammed, the way into the crime scene leaves the show listing.
		Assert.DoesNotContain("  ToCrimeScene", Play("show"));
		// A second axe use on the smashed board falls through to the generic axe refusal.
		Assert.Equal(new[] { "Jon: Yeah nah, I don't wanna blunt up my favourite axe" }, Play("use Axe on Powerboard"));
	}

	[Fact]
	public void SlammedDoorExchangeThenShortLines()
	{
		Boot(null, PowerOff);
		// The first two looks carry a short exchange with Juice.
		Assert.Contains("Juice: Get Stent to help!", Play("look DoorSlammed"));
		Assert.Contains("Jon: That door's heavy as a Harkonnen without a suspensor belt", Play("look DoorSlammed"));
		var replies = Enumerable.Range(0, 4).Select(i => Play("use DoorSlammed")).ToList();
		Assert.All(replies, r => Assert.Equal("Juice: Just get me out!", r.Last()));
		// All four uses end on the same Juice plea, but each opens with a different line.
		Assert.Equal(4, replies.Select(r => r[0]).Distinct().Count());
		Assert.Contains("Jon: It'd take me weeks to chop through that thing", Play("use Axe on DoorSlammed"));
	}

	[Fact]
	public void StentByStage()
	{
		Boot(null, ToRiftZone);
		Assert.Contains("Stent: You're blackmailing me to keep you in the loop", Play("look Stent"));
		// After the first exchange, the look and use replies settle into fixed pairs.
		Assert.Equal(new[] { "Jon: D.I. Stent, Murdercide division", "Jon: He's keeping out potential onlookers" }, Play("look Stent"));
		Assert.Equal(new[] { "Jon: Alright Stent", "Stent: Murphy" }, Play("use Stent"));
		Boot(null, DroneSmashed);
		Play("use Toolbox", "use Sign", "use Window");
		Assert.Contains("Jon: Couldn't I do that?", Play("use Stent"));
		// Stent asks about the sign only on the first use after Jon picks it up.
		Assert.DoesNotContain("Jon: Couldn't I do that?", Play("use Stent"));
		// Giving the sign to Stent moves the stage to StentReplacedWithSign.
		Assert.Contains("Jon: Probably!", Play("use Sign on Stent"));
		Assert.Equal(eProgress.StentReplacedWithSign, E.Script.m_progress);
		Assert.Contains("Stent: Find something to prop it up will ya?", Play("use Stent"));
		Assert.Contains("Stent: Find something to jam in the door when I lift it. Damn thing's heavy as hell!", Play("use Stent"));
		// Here the spanner goes on the slammed door, not on Stent as in DoorPropped. It still
		// enters the crime scene and sets DoorProppedOpen, and Stent moves there.
		Assert.Contains("== CrimeScene ==", Play("use Spanner on DoorSlammed"));
		Assert.Equal(eProgress.DoorProppedOpen, E.Script.m_progress);
		Assert.Equal("CrimeScene", C.Stent.Room);
		Assert.Contains("Jon: I'll just look around the scene", Play("use Stent"));
		Play("use Slackbod", "use Slackbod");
		// Once Slackbod is alive, Stent's reply changes to the call to grab him.
		Assert.Contains("Jon: Stent! Can you grab him?", Play("use Stent"));
	}

	[Fact]
	public void CrimeSceneFirstVisitAndItsReplies()
	{
		var lines = Boot(null, ToCrimeScene);
		Before(lines, "Jon: Holy shitballs doods!", "Juice: Have a look around though, by all means");
		// Each hotspot's first Jon line is taken. Five different lines mean no two of these
		// hotspots share a reply.
		var cantReach = new[] { "use Blood", "use Cable", "use Wires", "use Conduit", "use Gore" }.Select(c => Play(c).First(l => l.StartsWith("Jon: "))).ToList();
		Assert.Equal(5, cantReach.Distinct().Count());
		Assert.Contains("Jon: Wasted a lot of my youth in a back-alley rift joint crashed on a rotting sofa like this one", Play("look Sofa"));
		Assert.Contains("Jon: Eh. Looks heavy and uninteresting", Play("use BarrelFore"));
		Assert.Contains("The startlingly boring crate loomed boringly", Play("look CrateFore"));
		Assert.Contains("== RiftZone ==", Play("use ToRiftZone"));
		// Once the door is propped, the power is off, so the blood and the powerboard give their
		// powered-down replies.
		Boot(null, DoorPropped);
		Assert.Contains("Jon: I don't really wanna go feeling around in there", Play("use Blood"));
		Assert.Contains("Metal arteries no longer humming with power...", Play("look Powerboard"));
	}

	[Fact]
	public void AxeIsTakenAsEvidence()
	{
		Boot(null, ToCrimeScene);
		var lines = Play("use Axe");
		Before(lines, "Jon: Neat-o, a bloody murder weapon!", "[inventory: Axe]");
		Assert.True(C.Jon.HasInventory(I.Axe));
		// Taking the axe hides its prop in the room.
		Assert.False(QuestScript.Prop("Axe").Visible);
	}

	[Fact]
	public void StentJokesOnTheFirstEntryAfterTheDoorIsPropped()
	{
		var lines = Boot(null, DoorPropped);
		// Stent's joke plays on the first entry after the door is propped. Leaving and coming back
		// must not replay it.
		Before(lines, "Stent: Jean the Baptist! That guy's a mess!", "Juice: Yes, very funny Murphy");
		Play("use ToRiftZone");
		Assert.DoesNotContain("Stent: Jean the Baptist! That guy's a mess!", Play("use ToCrimeScene"));
	}

	[Fact]
	public void JuiceTalksByStage()
	{
		Boot(null, ToCrimeScene);
		// Juice moves through a fixed chat sequence, one step per use, and ends on a repeating
		// report.
		Assert.Contains("Juice: The city's going to send a crew to disable it, we'll just have to sit tight for now", Play("use Juice"));
		Assert.Contains("Jon: So this is your last case yeah?", Play("use Juice"));
		Assert.Contains("Jon: You got kids, Juice?", Play("use Juice"));
		Assert.Contains("Jon: Good point!", Play("use Juice"));
		Assert.Contains("Juice: Nothing to report", Play("use Juice"));
		Assert.Contains("Detective-Cop Franklin McJuice watches over the scene, beady eyes twinkling in the dim light", Play("look Juice"));
		Boot(null, DoorPropped);
		// After the power is off, the first use gives this exact two-line opening. The chat
		// sequence then runs again.
		Assert.Equal(new[] { "Jon: I got the power off, we can get investigating now!", "Juice: Go right ahead" }, Play("use Juice"));
		Assert.Contains("Jon: So this is your last case yeah?", Play("use Juice"));
		Play("use Slackbod", "use Slackbod");
		Assert.Contains("Jon: Grab him Juice!", Play("use Juice"));
		// Jon's call to Juice about Slackbod plays once.
		Assert.DoesNotContain("Jon: Grab him Juice!", Play("use Juice"));
	}

	[Fact]
	public void SlackbodWakesOnTheSecondExamine()
	{
		Boot(null, ToCrimeScene);
		// Before the power is off, at least one of five uses must give the power hint.
		Assert.Contains("Jon: First I gotta shutdown the power somehow lol", Enumerable.Range(0, 5).SelectMany(i => Play("use Slackbod")));
		Boot(null, DoorPropped);
		Assert.Contains("A body lies slumped in the corner", Play("look Slackbod"));
		// The first search yields the matchbook. The second wakes Slackbod and sets the
		// SlackbodAlive stage.
		Assert.Contains("[inventory: Matchbook]", Play("use Slackbod"));
		var lines = Play("use Slackbod");
		Before(lines, "Jon: What the hell?", "Jon: I'm just gonna sit here for a minute first, you guys");
		Assert.Equal(eProgress.SlackbodAlive, E.Script.m_progress);
		// While Jon sits, the exit leaves the show listing and walking is refused with one line.
		Assert.DoesNotContain("  ToRiftZone", Play("show"));
		Assert.Equal(new[] { "Jon: My bones hurt too much to stand" }, Play("walk 0 -100"));
		Assert.Contains("Jon: I'm kinda happy sitting here anyway", Play("use Slackbod"));
		Assert.Contains("Jon: Why'd you do it?", Play("use Slackbod"));
		Assert.Contains("Slackbod: Not gonna happen human-boy!", Play("use Slackbod"));
		// After three exchanges, talk settles on one fixed refusal.
		Assert.Equal(new[] { "Jon: No use talking to that crazy thing, and I'm not going near it" }, Play("use Slackbod"));
		Assert.Contains("Jon: He's swingin' his busted up arm like a maniac", Play("look Slackbod"));
		Assert.Contains("Jon: Dangit", Play("look Slackbod"));
		Assert.Contains("Slackbod: More sportsman like!", Play("look Slackbod"));
		// Looks also run a three-step exchange, then settle on one fixed line.
		Assert.Equal(new[] { "Jon: Crazy slackbod's swingin' his busted up arm like a maniac" }, Play("look Slackbod"));
		var swung = false;
		// Slackbod's swing is not on a fixed frame. The loop steps up to 200 frames until he
		// animates, and the bound keeps it finite.
		for (int i = 0; i < 200 && !swung; ++i)
		{
			Engine.Frame();
			swung = C.Slackbod.State == CharacterSM.eState.Animate;
		}
		Assert.True(swung);
	}

	[Fact]
	public void WrenchHoldsTheDoorThenStartsTheFight()
	{
		Boot(null, DoorPropped);
		// Before Slackbod wakes, the wrench only holds the door.
		Assert.Equal(new[] { "Jon: It's more useful holding up the door" }, Play("use Wrench"));
		Play("use Slackbod", "use Slackbod");
		var lines = Play("use Wrench");
		// The fight prints exactly five laser sounds, and it ends in darkness.
		Assert.Equal(5, lines.Count(l => l == "[sound Laser]"));
		Before(lines, "Jon: Get him Stent! Cleave his head in with this baby!", "Stent: That stopped him!");
		Assert.True(QuestScript.Prop("Darkness").Visible);
	}

	[Fact]
	public void MatchbookLightsTheDarkness()
	{
		Boot(null, LightsOut);
		var lines = Play("use Matchbook on Darkness");
		// Lighting the darkness reveals Juice's death before the JuiceDead room loads.
		Before(lines, "Jon: Oh my dayum doods! Juice has been juiced!", "== JuiceDead ==");
	}

	[Fact]
	public void JuiceDiesAndTheGameEnds()
	{
		Boot(null, LightsOut);
		var lines = Play("use Matchbook on Darkness");
		// The ending sets the last stage, returns to the crime scene, ends in DrinkJuice, and then
		// ends the player.
		Assert.Equal(eProgress.JuiceDeadDead, E.Script.m_progress);
		Before(lines, "Juice: Thirsty...", "Things had gotten real dank, real fast");
		Before(lines, "[stop MusicAmbientCriminalLow]", "== CrimeScene ==");
		Before(lines, "Jon: Well, another case successfully wrapped up!", "== DrinkJuice ==");
		Assert.True(Player.Ended);
	}

	[Fact]
	public void InventoryLooks()
	{
		Boot(null, Then(ToCrimeScene, "use Axe"));
		Assert.Contains("'ya-huh' sighed the axe", Play("look Axe"));
		// The axe's sigh is on its first look only.
		Assert.DoesNotContain("'ya-huh' sighed the axe", Play("look Axe"));
		Boot(null, Then(SlackbodAlive, "look Matchbook"));
		// The matchbook was already looked at during the boot, so this second look gives one exact
		// line.
		Assert.Equal(new[] { "The matchbook was from a local cyber-oke joint. A name, Xenise, was scrawled inside" }, Play("look Matchbook"));
		Boot(null, Then(DroneSmashed, "use Toolbox", "use Sign"));
		// The spanner's look is a single fixed line from its first look.
		Assert.Equal(new[] { "The power-wrench hummed with um... power, I guess" }, Play("look Spanner"));
		Assert.Contains("Flashing neon on a retractable pole, subtly instructing it's viewers to BEWARE! THERE'S SOMETHING TO BEWARE OF HERE!", Play("look Sign"));
	}

	[Fact]
	public void UnhandledRepliesFromTheGlobalScript()
	{
		Boot("TitlePC");
		// Looking at a title button prints nothing at all.
		Assert.Empty(Play("look BtnStart"));
		Boot(null, ToRiftZone);
		// These global fallbacks pick one line from a set, so each check accepts any one of the
		// set's lines.
		Assert.Single(Play("use Skyline"), l => new[] { "Jon: It's the future god-dammit! I don't have time for that!", "Jon: LOL I'm not touching it!", "Jon: Yeah nah", "Jon: Nah" }.Contains(l));
		Assert.Single(Play("look Powerboard"), l => new[] { "Jon: Nuffin' special", "Jon: Eh, it is what it is", "Jon: It's some sort of futurey cyberpunk thing I guess", "Jon: Don't know what to say about it" }.Contains(l));
		Assert.Equal(new[] { "Jon: What a zany character!" }, Play("look Jon"));
		Play("use ToCrimeScene", "use Axe");
		// The axe on a character gives a two-line refusal in this order. On scenery it gives the
		// blunt-axe line.
		Before(Play("use Axe on Juice"), "Jon: I ain't giving away my sweet axe!", "Jon: And I shouldn't go chopping on people too much");
		Assert.Contains("Jon: Yeah nah, I don't wanna blunt up my favourite axe", Play("use Axe on Sofa"));
		Boot(null, SlackbodAlive);
		// Showing the matchbook to Stent or Juice gets a two-line exchange. Using it on scenery
		// gets one refusal.
		Assert.Equal(new[] { "Jon: Hey check it out Stent!", "Stent: Stop showing me every bit of junk you pick up" }, Play("use Matchbook on Stent"));
		Assert.Equal(new[] { "Jon: Yo Juice, feast your eyeballs on this!", "Juice: Sure Murphy, very nice" }, Play("use Matchbook on Juice"));
		Assert.Equal(new[] { "Jon: Don't think that'll work" }, Play("use Matchbook on Sofa"));
		Boot(null, Then(ToOffice, "use Exit", "use Note", "use Window", "use RoboDog"));
		// Throwing the robodog at anything but the window gets one refusal, and so does axing the
		// globe in the office.
		Assert.Equal(new[] { "Jon: That don't need a brick sized object thrown through it" }, Play("use RoboDog on Globe"));
		Boot(null, PowerOff);
		Play("use ToOffice");
		Assert.Equal(new[] { "Jon: Nyeah, I don't wanna axe that... Maybe there's something more useless to smash" }, Play("use Axe on Globe"));
	}

	[Fact]
	public void SkylineLooksInTiers()
	{
		Boot("Office");
		Assert.Contains("Jon: Windy yesterday, I think the antenna blew over", Play("look Window"));
		Assert.Contains("Jon: Mustn't have seen me", Play("look Window"));
		// Window looks run two remarks, then settle on the narration.
		Assert.Equal(new[] { "The bustling metropocity glows beneath a tungsten sky" }, Play("look Window"));
		var steve = false;
		// Uses of the window vary, so the loop tries up to 30 times for the lone Steve line.
		for (int i = 0; i < 30 && !steve; ++i)
		{
			steve = Play("use Window").SequenceEqual(new[] { "Jon: Steve!" });
		}
		Assert.True(steve);
	}

	[Fact]
	public void AmbientLoopPlaysOncePerNameAndStopsAtTheEnd()
	{
		var lines = Boot(null, ToOffice);
		// Leaving the title stops its ambience before the office ambience starts.
		Before(lines, "[stop AmbientOfficeTitle]", "[sound AmbientOffice]");
		Play("save");
		Boot("Title");
		// Continuing from the Title menu prints no AmbientOffice line on that press.
		Assert.DoesNotContain("[sound AmbientOffice]", Play("use BtnStart"));
		Boot(null, LightsOut);
		lines = Play("use Matchbook on Darkness");
		// The interior ambience is stopped only after the final room's header.
		Before(lines, "== DrinkJuice ==", "[stop AmbientInterior]");
	}

	[Fact]
	public void SaveAndRestoreBringBackTheGame()
	{
		Boot(null, Then(ToOffice, "use Exit", "use Note", "use Window", "use RoboDog", "use Couch", "save"));
		Boot(null);
		Assert.Contains("  BtnLoad", Play("show"));
		var lines = Play("use BtnLoad");
		Before(lines, "== Office ==", "[sound AmbientOffice]");
		// The load restores the inventory and the couch's occurrence count of 1, one per search
		// made before saving.
		Assert.True(C.Jon.HasInventory(I.RoboDog));
		Assert.Equal(1, SystemQuest.GetOccuranceCount("couchhand"));
		// The window reply shows that the read note was restored too.
		Assert.Contains("Jon: Better find something to smash that window with", Play("use Window"));
	}

	[Fact]
	public void DebugShortcutSkipsToTheProppedDoor()
	{
		// Tab+S jumps from the office to DoorProppedOpen. It moves Juice and Stent to the crime
		// scene, shows the wrench and hides the axe, as if the story had been played.
		Boot("Office", "key Tab+S");
		Assert.Equal(eProgress.DoorProppedOpen, E.Script.m_progress);
		Assert.Equal("CrimeScene", C.Juice.Room);
		Assert.Equal("CrimeScene", C.Stent.Room);
		Assert.True(R.CrimeScene.GetProp("Wrench").Visible);
		Assert.False(R.CrimeScene.GetProp("Axe").Visible);
	}
}
