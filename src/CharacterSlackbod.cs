/*
 * Scripts the crime-scene body's interact, look and use-item responses, each branching on the
 * shared E.Script.m_progress value. Below JonSprintedAcrossCrimeScene the body is out of reach,
 * and the crime-scene room script's JonCantReach plays instead. Below SlackbodAlive, interacting
 * first searches the body for the matchbook; a later click runs the wake-up cutscene, which sets
 * progress to SlackbodAlive. After that, interact and look choose scripted lines from
 * SystemQuest.Occurrance values and fall back to a fixed line. Only the wake-up cutscene writes
 * progress here; the look and use-item handlers only read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

public class CharacterSlackbod : CharacterScript 
{
	public IEnumerator OnInteract()
	{
		// Talk
		if (E.Script.m_progress < eProgress.JonSprintedAcrossCrimeScene)
		{
			yield return C.Jon.FaceClicked();
			// The cast expects the CrimeScene room's script to be RoomCrimeScene; OnUseInv uses
			// the same call, so both early responses match.
			yield return (R.CrimeScene.GetScript() as RoomCrimeScene).JonCantReach();
		}
		else if (E.Script.m_progress < eProgress.SlackbodAlive)
		{
			// Takes the matchbook branch when FirstOccurance returns true for "CheckBody". This
			// branch leaves progress unchanged, so a later click still lands in this progress
			// range and gets the wake-up cutscene instead.
			if (SystemQuest.FirstOccurance("CheckBody"))
			{
				SystemQuest.StartCutscene();
				yield return C.Jon.WalkToClicked(false);
				yield return C.Jon.FaceRight();
				C.Jon.PlayAnimation("Examine"); // bend over
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Display("Careful to avoid getting blood on my blizz trenchcoat, I rifled through the victim's pockets", 88);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.Say("What's this?", 211);
				yield return C.Display("Matchbook...  Logo of a local cyber-oke joint printed on the front", 89);
				C.Jon.StopAnimation(); // stand up
				yield return C.Jon.FaceRight();
				yield return C.Jon.Say("Hmm... interesting. Some kinda clue I guess!", 212);
				yield return C.Display("I slipped it into my pocket for later examination", 90);
				C.Jon.AddInventory(I.Matchbook);
				// HighlightInventory flashes the inventory drop-down bar for one second to point
				// at the new matchbook.
				E.Script.HighlightInventory();
				SystemQuest.EndCutscene();
			}
			else
			{
				SystemQuest.StartCutscene();
				// The camera override at x 0, eased over 0.5 s, frames the body; it moves to x -50
				// once Jon stands up and is released after the first exchange.
				E.Camera.SetPositionOverride(0, 0, 0.5f);
				yield return C.Jon.WalkToClicked(false);
				yield return C.Jon.FaceRight();
				C.Jon.PlayAnimation("Examine"); // bend over
				yield return SystemQuest.WaitSkip(0.5f);
				C.Jon.Say("What the hell?", 213);
				C.Juice.FaceRight();
				yield return SystemQuest.WaitSkip(1.0f);

				SystemAudio.PlayMusic("MusicAmbientCriminalHigh", 0.1f);

				C.Jon.StopAnimation(); // stand up
				E.Camera.SetPositionOverride(-50, 0, 0.2f);
				C.Jon.SetPosition(0, -64);
				
				// Setup
				C.Slackbod.FaceLeft();
				
				C.Slackbod.AnimIdle = "Idle";
				C.Slackbod.AnimTalk = "Talk";
				C.Slackbod.PlayAnimation("Wake");

				// Jon's idle and talk animations become the sitting-against-the-wall pair and
				// Moveable is cleared, leaving him seated; this file never restores them.
				C.Jon.AnimIdle = "SitWallIdle";
				C.Jon.AnimTalk = "SitWallTalk";
				C.Jon.Moveable = false;
				
				// Both triggers fire from events inside the SlackbodWake animation: HitWall shakes
				// the camera and Reposition snaps Jon to (-217, -123).
				C.Jon.SetTempAnimationTrigger("HitWall", () => { E.Camera.Shake(4f, 0.1f, 0.25f); });
				C.Jon.SetTempAnimationTrigger("Reposition", () => { C.Jon.SetPosition(-217, -123); });
				
				SystemAudio.Play("SlackbodPunch");

				// Blocks until Jon's knock-back animation finishes, so Juice turns only
				// afterwards.
				yield return C.Jon.PlayAnimationBlocking("SlackbodWake");
				
				C.Juice.FaceLeft();

				// Update
				E.Script.m_progress = eProgress.SlackbodAlive;

				// Progress is now SlackbodAlive (value 5), so later interacts and looks take their
				// alive branches. The new name, collider 1 and the disabled ToRiftZone exit change
				// how the robot and the room answer clicks.
				C.Slackbod.DisplayName = "Malfunctioning Slackbod";
				C.Slackbod.ClickableColliderId = 1;
				Hotspot("ToRiftZone").Clickable = false;
				
				// Before each Slackbod line the running Wake or Swing animation is waited out, so
				// its speech starts only after the animation.
				yield return C.Slackbod.WaitForAnimation();
				yield return C.Slackbod.Say("Brarabrbabab!", 1);
				
				C.Slackbod.PlayAnimation("Swing");
				yield return C.Jon.WaitForAnimation();
				yield return C.Jon.Say("Oww!", 214);
				
				C.Juice.FaceRight();
				E.Camera.ResetPositionOverride(0.5f);
				
				// Same spot the Reposition trigger uses, set again once the scuffle is over.
				C.Jon.SetPosition(-217, -123);
				yield return C.Stent.Say("Wait a sec, this guy ain't dead!", 43);
				yield return C.Slackbod.WaitForAnimation();
				yield return C.Slackbod.Say("Ooooohhhh, shit-in-me-beard!", 2);
				
				C.Stent.FaceLeft();
				yield return C.Stent.Say("What's this guy's deal?", 44);
				yield return C.Jon.Say("That ain't no guy, man! That's a damn slackbod, dood!", 215);
				yield return C.Juice.Say("An AI android? Here, in the future?", 44);
				C.Stent.FaceRight();
				yield return C.Stent.Say("But if it's a slackbod, what's with all the guts and smashed up insides every-which-where by god?", 45);
				yield return C.Slackbod.WaitForAnimation();
				yield return C.Slackbod.Say("I'm a crazed AI killing machine! On a murder death spreeee! Take a look at meeee!", 3);
				yield return C.Juice.Say("Well this just won't do at all", 45);
				yield return C.Stent.Say("I guess we'd better take him down town", 46);
				yield return C.Jon.Say("Cool cool", 216);
				yield return C.Jon.Say("I'm just gonna sit here for a minute first, you guys", 217);
				SystemQuest.EndCutscene();
			}
		}
		else
		{
			// Cases 0 to 2 match the value SystemQuest.Occurrance returns for "robottalk"; any
			// other value reaches the default refusal.
			switch (SystemQuest.Occurrance("robottalk"))
			{
				// Talk
				case 0: yield return C.Jon.Say("Hey, what's your deal guy?!", 218);
						yield return C.Slackbod.WaitForAnimation();
						yield return C.Slackbod.Say("Don't come any closer, I'll robot you up with me robo-machine parts!", 4);
						// Swing is restarted after each reply, so the robot keeps flailing between
						// conversations.
						C.Slackbod.PlayAnimation("Swing");
						yield return C.Jon.Say("I'm kinda happy sitting here anyway", 219);
						break;
				case 1: yield return C.Jon.Say("Why'd you do it?", 220);
						yield return C.Slackbod.WaitForAnimation();
						yield return C.Slackbod.Say("Why does a robo-man do anything? The 1's and the 0's were in alignment, that's why!", 5);
						C.Slackbod.PlayAnimation("Swing");
						break;
				case 2: yield return C.Jon.Say("Look, just shut yourself down and we can all go home and LOL about it alright?", 221);
						yield return C.Slackbod.WaitForAnimation();
						yield return C.Slackbod.Say("Not gonna happen human-boy!", 6);
						C.Slackbod.PlayAnimation("Swing");
						break;
					
				// More talking
				default: yield return C.Jon.Say("No use talking to that crazy thing, and I'm not going near it", 222);
						 break;
			}
		}
	}
	
	public IEnumerator OnLookAt()
	{
		// Below SlackbodAlive the robot is only described as a body, both while it is out of reach
		// and after it has been searched.
		if (E.Script.m_progress < eProgress.SlackbodAlive)
		{
			yield return C.Jon.FaceClicked();
			yield return C.Display("A body lies slumped in the corner", 91);
		}
		else
		{
			// Uses its own "LookSlackAlive" key, separate from the interact counter, so looking
			// and talking advance independently.
			switch (SystemQuest.Occurrance("LookSlackAlive"))
			{
				case 0: yield return C.Jon.Say("That's one crazy slackbod!", 223);
						yield return C.Jon.Say("He's swingin' his busted up arm like a maniac", 224);
						yield return C.Jon.Say("Don't think I could take him even if it didn't hurt to breathe", 225);
						break;

				case 1: yield return C.Jon.Say("Hmm... maybe he'll just tire himself out", 226);
						yield return C.Jon.Say("It's not like he'll get far on those smashed legs", 227);
						yield return C.Slackbod.Say("My power core has a half-life of nine thousand years!", 7);
						yield return C.Jon.Say("Yeah, but the light that burns twice as bright burns half as long...", 228);
						yield return C.Jon.Say("Haven't you burned so very very brightly... or something?", 229);
						yield return C.Slackbod.Say("Nah, not really", 8);
						yield return C.Jon.Say("Dangit", 230);
						break;
					
				case 2: yield return C.Jon.Say("I wonder how he got so smashed up, must have met some resistance", 231);
						yield return C.Slackbod.Say("It's been a breeze to be honest!", 9);
						yield return C.Slackbod.Say("I just thought, hey now, wouldn't a killing spree be more fun if I smashed up me bones and ripped off me arm?!", 10);
						yield return C.Slackbod.Say("More sportsman like!", 11);
						break;

				// Later again
				default: yield return C.Jon.Say("Crazy slackbod's swingin' his busted up arm like a maniac", 232);
						 break;
			}
		}
	}
	
	public IEnumerator OnUseInv(Inventory item)
	{
		// Same unreachable check as OnInteract; after that, every item goes to the shared
		// UnhandledUseInv responses.
		if (E.Script.m_progress < eProgress.JonSprintedAcrossCrimeScene)
		{
			yield return C.Jon.FaceClicked();
			yield return (R.CrimeScene.GetScript() as RoomCrimeScene).JonCantReach();
		}
		else
		{
			yield return E.Script.UnhandledUseInv(C.Slackbod, item);
		}
	}	
}
