/*
 * Scripts detective Stent's look, interact and item-use responses, driven by E.Script.m_progress
 * and three per-instance flags. Talking moves through a greeting, then refusals to lift the door
 * until a sign replaces him, then a failed lift attempt that sets m_stentAtDoor, then reminders;
 * from SlackbodAlive on he asks for a weapon. OnUseInv makes the state changes: placing the sign
 * sets StentReplacedWithSign. The spanner is accepted only after the lift attempt and before
 * DoorProppedOpen; it props the door, sets DoorProppedOpen and moves both characters into
 * CrimeScene. The door therefore needs the sign, then a talk, then the spanner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

public class CharacterStent : CharacterScript 
{
	/// <summary>
	/// Set once Stent has tried lifting the door; it unlocks the spanner branch of OnUseInv and
	/// skips the lift request in OnInteract.
	/// </summary>
	bool m_stentAtDoor;
	/// <summary>
	/// Limits the don't-trust-you exchange to the first refused request.
	/// </summary>
	bool m_askedForDoorLifted;
	/// <summary>
	/// True until the first look, so the blackmail exchange plays once.
	/// </summary>
	bool m_firstLookStent = true;

	public IEnumerator OnLookAt()
	{
		C.Jon.FaceClicked();
		yield return C.Jon.Say("D.I. Stent, Murdercide division", 182);
		if (m_firstLookStent)
		{
			m_firstLookStent = false;
			yield return C.Jon.Say("He calls on my expert assistance from time to time with interesting cases", 183);
			// Stent's facing is saved and restored so that turning toward Jon for his reply
			// doesn't leave him facing Jon afterwards.
			eFace stentCurrFacing = C.Stent.Facing;
			C.Stent.Face(C.Jon);
			yield return C.Stent.Say("You're blackmailing me to keep you in the loop", 22);
			yield return SystemQuest.WaitSkip(0.5f);
			C.Stent.Face(stentCurrFacing);
		}
		// Below StentReplacedWithSign (value 3) Stent is still guarding, so the look adds that
		// remark.
		if (E.Script.m_progress < eProgress.StentReplacedWithSign)
		{	
			C.Jon.FaceDown();
			yield return C.Jon.Say("He's keeping out potential onlookers", 184);
		}
	}
	
	public IEnumerator OnInteract()
	{
		// Saved here and restored after the closing 0.5 s wait, whichever branch runs.
		eFace stentCurrFacing = C.Stent.Facing;
		if (E.Script.m_progress < eProgress.SlackbodAlive)
		{
			// Jon walks over only when Stent is outside CrimeScene; inside it, Jon speaks without
			// walking.
			if (C.Stent.Room != "CrimeScene")
			{
				yield return C.Jon.WalkToClicked(false);
			}
			C.Jon.FaceClicked();
			yield return C.Jon.Say("Alright Stent", 185);
			C.Stent.Face(C.Jon);
			yield return C.Stent.Say("Murphy", 23);
			// Below JonSprintedAcrossCrimeScene (value 2), the exchange ends after the greeting.
			if (E.Script.m_progress < eProgress.JonSprintedAcrossCrimeScene)
			{
			}
			else if (!m_stentAtDoor && E.Script.m_progress < eProgress.DoorProppedOpen)
			{
				yield return C.Jon.Say("Think you could lift that door over there?", 186);
				// Below StentReplacedWithSign Stent refuses. The else branch runs only at exactly
				// StentReplacedWithSign, because progress is also below DoorProppedOpen here.
				if (E.Script.m_progress < eProgress.StentReplacedWithSign)
				{
					SystemQuest.StartCutscene();
					yield return C.Stent.Say("Sure, I could...", 24);
					yield return C.Stent.Say("But I have to maintain the perimeter", 25);
					yield return C.Stent.Say("Can't have random members of the public stepping into the scene", 26);
					if (!m_askedForDoorLifted)
					{
						m_askedForDoorLifted = true;
						yield return C.Jon.Say("Couldn't I do that?", 187);
						yield return C.Stent.Say("It's not that I don't trust you... but...", 27);
						yield return SystemQuest.WaitSkip(1.0f);
						yield return C.Stent.Say("Ok, I don't trust you...", 28);
						C.Jon.FaceLeft();
						yield return C.Stent.Say("Ain't never seen you stand still for more than 12 seconds", 29);
						yield return SystemQuest.WaitSkip(2.0f);
						yield return C.Stent.Say("Murphy!", 30);
						C.Jon.FaceClicked();
						yield return C.Jon.Say("Sorry, what?", 188);
						yield return SystemQuest.WaitSkip(0.4f);
						yield return C.Jon.Say("I thought I saw a cute puppy chasing its own tail", 189);
						yield return C.Jon.Say("But it was just a bit of empty space, LOL!", 190);
						SystemQuest.EndCutscene();
					}
					yield return C.Stent.Say("Find something else to warn people away and I'll help you out", 31);
				}
				else
				{
					// Set first, so the next interact takes the reminder branch and the spanner
					// becomes usable; positions and props change while the screen is faded out.
					m_stentAtDoor = true;
					yield return C.Stent.Say("Yeah let's give it a go", 32);
					yield return SystemQuest.FadeOut(0.15f, true);
					yield return SystemQuest.Wait(0.25f);
					SystemAudio.Play("GarageDoorLift");
					yield return SystemQuest.Wait(0.25f);
					C.Jon.SetPosition(317f, -63f);
					C.Stent.SetPosition(442f, -60f);
					C.Stent.PlayAnimation("Lift");
					Prop("DoorSlammed").Visible = false;
					C.Jon.FaceRight();
					// The camera centres on Stent's x for the lift and is eased back over one
					// second at the end.
					E.Camera.SetPositionOverride(C.Stent.Position.x, 0f, 0f);
					yield return SystemQuest.FadeIn(0.15f, true);
					yield return C.Stent.Say("Gaah!", 33);
					yield return SystemQuest.WaitSkip(0.3f);
					SystemAudio.Play("GarageDoorSlam");
					yield return SystemQuest.WaitSkip(0.2f);
					Prop("DoorSlammed").Visible = true;
					C.Stent.StopAnimation();
					C.Stent.FaceLeft();
					E.Camera.Shake(4f, 0f, 0.5f);
					yield return C.Stent.Say("Moses Mother of Christ! That thing is heavy!", 34);
					yield return C.Stent.Say("Find something to prop it up will ya?", 35);
					E.Camera.ResetPositionOverride(1f);
				}
			}
			else if (E.Script.m_progress < eProgress.DoorProppedOpen)
			{
				// Reached only with m_stentAtDoor set and the door not yet propped.
				yield return C.Jon.Say("So what's going on?", 191);
				yield return C.Stent.Say("Find something to jam in the door when I lift it. Damn thing's heavy as hell!", 36);
			}
			else
			{
				// Reached only at DoorProppedOpen, the single value between it and SlackbodAlive.
				yield return C.Jon.Say("I'll just look around the scene", 192);
				yield return C.Stent.Say("Be my guest", 37);
			}
		}
		else
		{
			// From SlackbodAlive on, Stent points Jon toward finding a weapon.
			yield return C.Jon.Say("Stent! Can you grab him?", 193);
			yield return C.Stent.Say("Don't think I could take a slackbod bare handed", 38);
			yield return C.Stent.Say("Don't have a weapon handy do you? Something to club him with?", 39);
		}
		yield return SystemQuest.WaitSkip(0.5f);
		C.Stent.Face(stentCurrFacing);
	}
	
	public IEnumerator OnUseInv(Inventory item)
	{	
		// The sign is accepted at any progress value, and the scene ends by setting progress to
		// StentReplacedWithSign.
		if (item == I.Sign)
		{
			yield return C.Jon.WalkTo(-121, -120, false);
			C.Jon.FaceUp();
			yield return SystemQuest.WaitSkip(0.5f);
			C.Jon.RemoveInventory(I.Sign);
			SystemAudio.Play("SignPlace");
			Prop("Sign").Visible = true;
			Prop("Sign").Clickable = true;
			// Turning ObstacleSign unwalkable makes characters path around the placed sign.
			Hotspot("ObstacleSign").Walkable = false;
			yield return SystemQuest.WaitSkip(0.5f);
			yield return C.Jon.WalkToClicked(false);
			C.Jon.FaceClicked();
			yield return C.Jon.Say("Check it out Stent, an inanimate object can do your job!", 194);
			C.Stent.Face(C.Jon);
			yield return C.Stent.Say("Can an inanimate object kick your ass murphy?", 40);
			yield return C.Jon.Say("Probably!", 195);
			E.Script.m_progress = eProgress.StentReplacedWithSign;
		}
		else if (item == I.Spanner && m_stentAtDoor && E.Script.m_progress < eProgress.DoorProppedOpen)
		{
			// Needs a failed lift attempt and progress below DoorProppedOpen; otherwise the
			// spanner falls through to UnhandledUseInv's power-wrench line.
			yield return C.Jon.WalkTo(317f, -63f, false);
			C.Jon.FaceRight();
			yield return C.Jon.Say("Yo, lift that door up and I'll jam it with this power-wrench!", 196);
			yield return C.Stent.Say("Right", 41);
			SystemAudio.Play("GarageDoorLift");
			C.Stent.PlayAnimation("Lift");
			Prop("DoorSlammed").Visible = false;
			Prop("DoorSlammed").Clickable = false;
			// Opening the door enables the ToCrimeScene exit and also shows the wrench prop inside
			// CrimeScene.
			Hotspot("ToCrimeScene").Clickable = true;
			R.CrimeScene.GetProp("Wrench").Visible = true;
			R.CrimeScene.GetProp("Wrench").Clickable = true;
			yield return C.Jon.WalkTo(358f, -57f, false);
			C.Jon.FaceUp();
			yield return SystemQuest.Wait(0.5f);
			SystemAudio.Play("GarageDoorWrenchPlace");
			Prop("Wrench").Visible = true;
			C.Jon.RemoveInventory(I.Spanner);
			yield return C.Jon.WalkTo(317f, -63f, false);
			C.Jon.FaceRight();
			C.Stent.StopAnimation();
			SystemAudio.Play("GarageDoorWrenchHold");
			yield return SystemQuest.WaitSkip(0.25f);
			yield return C.Jon.Say("Alright! Let's get in there so I can do some private dicking!", 197);
			yield return C.Stent.Say("I told you never to say that", 42);
			yield return SystemQuest.FadeOut(0.5f, true);
			
			// Progress and both characters' rooms change while the screen is faded out; Stent's
			// placement matches what the debug shortcut in GlobalScript.Update sets.
			E.Script.m_progress = eProgress.DoorProppedOpen;
			
			C.Stent.SetPosition(-96f, -65f);
			C.Stent.Room = "CrimeScene";
			C.Stent.FaceRight();
			C.Jon.Room = "CrimeScene";
			
			SystemQuest.FadeIn(0.0f, true);
		}
		else
		{
			yield return E.Script.UnhandledUseInv(C.Stent, item);
		}
		
		// Every branch finishes through this final break.
		yield return E.Break;
	}
}
