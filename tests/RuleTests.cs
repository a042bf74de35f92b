/*
 * Checks low-level game rules one at a time: per-key occurrence counters, the ShuffledIndex round
 * order, the ordering and aliases of eProgress stages, temporary animation triggers, click
 * blocking while a script runs, and the load button when no save exists. Tests that touch rooms or
 * characters boot through GameTest first; the shuffle and enum checks need no boot.
 */
using System.Linq;
using UnityEngine;
using UnityQuest;
using Xunit;

/// <summary>The rules the game's scripts rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void OccurrencesCountEachKey()
	{
		Boot(null);
		// An unseen key reads 0. The first FirstOccurance call returns true and the second false.
		// Occurrance then returns 2, the count before its own call, and raises it to 3.
		Assert.Equal(0, SystemQuest.GetOccuranceCount("key"));
		Assert.True(SystemQuest.FirstOccurance("key"));
		Assert.False(SystemQuest.FirstOccurance("key"));
		Assert.Equal(2, SystemQuest.Occurrance("key"));
		Assert.Equal(3, SystemQuest.GetOccuranceCount("key"));
		Assert.Equal(0, SystemQuest.Occurrance("other"));
	}

	[Fact]
	public void ShuffledIndexGivesEachIndexOnceARound()
	{
		var shuffle = new ShuffledIndex(5);
		for (int round = 0; round < 3; ++round)
		{
			// Five Next calls make one round. Sorted, each round must give 0 to 4 exactly once,
			// across three rounds in a row.
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Enumerable.Range(0, 5).Select(i => shuffle.Next()).OrderBy(i => i));
		}
	}

	[Fact]
	public void ProgressStagesAreInStoryOrder()
	{
		Assert.True(eProgress.Start < eProgress.ConversationWithJuice && eProgress.ConversationWithJuice < eProgress.PowerOff);
		Assert.True(eProgress.PowerOff < eProgress.StentReplacedWithSign && eProgress.StentReplacedWithSign < eProgress.DoorProppedOpen);
		Assert.True(eProgress.DoorProppedOpen < eProgress.SlackbodAlive && eProgress.SlackbodAlive < eProgress.FoundAxe && eProgress.FoundAxe < eProgress.JuiceDeadDead);
		// These stages are aliases: each pair shares one enum value.
		Assert.Equal(eProgress.PowerOff, eProgress.LightsOut);
		Assert.Equal(eProgress.PowerOff, eProgress.JonSprintedAcrossCrimeScene);
		Assert.Equal(eProgress.StentReplacedWithSign, eProgress.SignPlaced);
		Assert.Equal(eProgress.SlackbodAlive, eProgress.Slackbod);
	}

	[Fact]
	public void TemporaryTriggerFiresDuringTheNextAnimationOnly()
	{
		Boot("Office");
		var fired = 0;
		// The trigger is set while Jon is idle, so waiting must not fire it.
		C.Jon.SetTempAnimationTrigger("Hit", () => fired++);
		Play("wait 2");
		Assert.Equal(0, fired);
		C.Jon.PlayAnimation("Axe");
		Assert.Equal(CharacterSM.eState.Animate, C.Jon.State);
		Play("wait 2");
		Assert.Equal(1, fired);
		// A second Axe animation must not fire the trigger again, because the first animation used
		// it up.
		C.Jon.PlayAnimation("Axe");
		Play("wait 2");
		Assert.Equal(1, fired);
		Assert.Equal(CharacterSM.eState.Idle, C.Jon.State);
	}

	[Fact]
	public void ClicksAreIgnoredWhileAScriptBlocks()
	{
		Boot("Office");
		Assert.True(SystemQuest.Click(R.Current.GetHotspot("Couch"), false));
		Assert.True(SystemQuest.GetBlocked());
		Assert.False(SystemQuest.Click(R.Current.GetHotspot("Globe"), false));
		Assert.DoesNotContain("Casually I leaned upon the globe, fell over as it spun beneath my hand, and quickly stood up again", Play("wait 0"));
	}

	[Fact]
	public void NoSaveMeansNoLoad()
	{
		Boot(null, "show");
		Assert.Null(SystemQuest.GetSaveSlotData(1));
		Assert.False(R.Current.GetHotspot("BtnLoad").Clickable);
		Assert.DoesNotContain("  LoadGame", Play("show"));
	}
}
