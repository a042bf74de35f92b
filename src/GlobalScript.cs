/*
 * Holds the game-wide state that other scripts read through E.Script: the eProgress story stage,
 * the ambient loop, puzzle flags and the skyline look counter. It tracks one looping ambient sound
 * by name, so switching clips fades out the old loop and a restored save can restart the loop. It
 * supplies the fallback interact, look and item-use responses that character scripts call when
 * nothing specific applies, and it scripts the skyline hotspot. Debug builds also get a key
 * shortcut that jumps to the propped-door state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityQuest;
using UnityEngine;

/// <summary>
/// Story stages are compared with &lt;, so order matters, and each alias shares its target's value:
/// Start 0, ConversationWithJuice 1, PowerOff, LightsOut and JonSprintedAcrossCrimeScene 2,
/// StentReplacedWithSign and SignPlaced 3, DoorProppedOpen 4, SlackbodAlive and Slackbod 5,
/// FoundAxe 6, JuiceDeadDead 7. Inserting a member shifts every later value.
/// </summary>
public enum eProgress
{
	Start,
	ConversationWithJuice,
	PowerOff,
	LightsOut = PowerOff,
	JonSprintedAcrossCrimeScene = PowerOff,
	StentReplacedWithSign,
	SignPlaced = StentReplacedWithSign,
	DoorProppedOpen,
	SlackbodAlive,
	Slackbod = SlackbodAlive,
	FoundAxe,
	JuiceDeadDead
}

public class GlobalScript : QuestScript
{
	/// <summary>
	/// Current story stage, written by the character scripts as scenes complete.
	/// </summary>
	public eProgress m_progress;
	/// <summary>
	/// Name of the ambient clip that should be playing; OnPostRestore uses it to restart the loop,
	/// and the stop logic fades a loop only while its clip still matches it.
	/// </summary>
	public string m_ambientSoundName = string.Empty;

	public bool m_smashedGenerator = false;
	public bool m_droneInside = false;
	public bool m_smashedDrone = false;

	/// <summary>
	/// Counts skyline looks: 0 gives the first description, 1 the Steve scene, and 2 or more only
	/// the second description.
	/// </summary>
	public int m_windowLook = 0;
	
	/// <summary>
	/// Source of the playing ambient loop, kept so it can be faded out.
	/// </summary>
	AudioSource m_ambientLoop = null;
	
	public void PlayAmbientSound(string name)
	{
		// Restarts only when there is no loop or its clip has a different name, so asking again
		// for the playing clip leaves it running; a different clip fades the old loop over 0.4 s
		// if it still matches the stored name.
		if (m_ambientLoop == null || m_ambientLoop.clip.name != name)
		{
			if (m_ambientLoop != null && m_ambientLoop.clip.name == m_ambientSoundName)
			{
				SystemAudio.Stop(m_ambientLoop, 0.4f);
			}
			
			m_ambientLoop = SystemAudio.Play(name);
		}
		
		m_ambientSoundName = name;
	}

	public void StopAmbientSound(float overTime = 0.4f)
	{
		// Fades only a loop whose clip still matches the stored name, then clears the name.
		if (m_ambientLoop != null && m_ambientLoop.clip.name == m_ambientSoundName)
		{
			SystemAudio.Stop(m_ambientLoop, overTime);
		}
		
		m_ambientSoundName = string.Empty;
	}

	public void HighlightInventory()
	{
		// Flashes the Inventory GUI's drop-down bar for one second.
		SystemQuest.GetGui("Inventory").Instance.GetComponent<GuiDropDownBar>().HighlightForTime(1f);
	}
	
	// Game events

	public void OnGameStart()
	{
	}
	
	public void OnEnterRoom()
	{
	}
	
	public override void OnPostRestore(int version)
	{
		// Restarts the ambient loop by its stored name after a save is restored.
		PlayAmbientSound(m_ambientSoundName);
	}
	
	public IEnumerator OnEnterRoomAfterFade()
	{
		yield return E.Break;
	}
	
	public IEnumerator UpdateBlocking() 
	{ 
		yield return E.Break;
	}

	public void Update()
	{
		// Debug builds only: holding Tab and pressing S sets the state right after the door is
		// propped, with the generator smashed, the drone shown, Juice and Stent placed in
		// CrimeScene, the wrench shown and the axe hidden.
		if (Debug.isDebugBuild)
		{
			if (Input.GetKey(KeyCode.Tab) && Input.GetKeyDown(KeyCode.S))
			{
				m_smashedGenerator = true;
				m_droneInside = false;
				m_smashedDrone = false;
				
				C.Drone.Visible = true;
				C.Drone.Clickable = true;
				R.CrimeScene.GetProp("Zap").Visible = false;
				R.CrimeScene.GetProp("ZapParticle").Visible = false;
				R.Current.ActiveWalkableArea = 1;
				
				C.Juice.Room = "RiftZone";
				C.Juice.Room = "CrimeScene";
				C.Juice.SetPosition(193f, -133f);
				C.Juice.FaceLeft();
				
				E.Script.m_progress = eProgress.DoorProppedOpen;
			
				C.Stent.SetPosition(-96f, -65f);
				C.Stent.Room = "CrimeScene";
				C.Stent.FaceRight();
				
				R.CrimeScene.GetProp("Axe").Visible = false;
				R.CrimeScene.GetProp("Axe").Clickable = false;
				R.CrimeScene.GetProp("Wrench").Visible = true;
				R.CrimeScene.GetProp("Wrench").Clickable = true;
			}
		}	
	}
		
	public IEnumerator UnhandledInteract(IQuestClickable mouseOver)
	{
		// Does nothing in the TitlePC room.
		if (R.Current.ShortName != "TitlePC")
		{
			// A clickable whose LookAtPoint is the zero vector makes Jon face down instead of
			// toward the click.
			if (mouseOver.LookAtPoint != Vector2.zero)
			{
				C.Jon.FaceClicked();
			}
			else
			{
				C.Jon.Face(eFace.Down);
			}
			
			switch (UnityEngine.Random.Range(0, 11))
			{
				case 0: yield return C.Jon.Say("It's the future god-dammit! I don't have time for that!", 0); break;
				case 1: 
				case 2: yield return C.Jon.Say("LOL I'm not touching it!", 1); break;
				case 3:
				case 4:
				case 5: 
				case 6: yield return C.Jon.Say("Yeah nah", 2); break;
				case 7:
				case 8:
				case 9:
				case 10:
				default: yield return C.Jon.Say("Nah", 3); break;
			}
		}
	}
	
	public IEnumerator UnhandledLookAt(IQuestClickable mouseOver)
	{
		if (R.Current.ShortName != "TitlePC")
		{
			if (mouseOver.LookAtPoint != Vector2.zero)
			{
				C.Jon.FaceClicked();
			}
			else
			{
				C.Jon.Face(eFace.Down);
			}
			
			// Characters always get the same remark; other clickables get one of four lines with
			// equal odds, since Range(0, 4) returns 0 to 3.
			if (mouseOver.ClickableType == eClickable.Character)
			{
				yield return C.Jon.Say("What a zany character!", 4);
			}
			else
			{
				switch (UnityEngine.Random.Range(0, 4))
				{
					case 0: yield return C.Jon.Say("Nuffin' special", 5); break;
					case 1: yield return C.Jon.Say("Eh, it is what it is", 6); break;
					case 2: yield return C.Jon.Say("It's some sort of futurey cyberpunk thing I guess", 7); break;
					case 3: yield return C.Jon.Say("Don't know what to say about it", 8); break;
				}
			}
		}
	}
	
	public IEnumerator UnhandledUseInv(IQuestClickable mouseOver, Inventory item)
	{
		if (R.Current.ShortName != "TitlePC")
		{
			// Order matters: the axe checks come before the Stent and Juice checks, so the axe on
			// Stent gets the character refusal, and in the Office any axe use gets the Office
			// line.
			if (item == I.Axe && R.Current == R.Office)
			{
				C.Jon.FaceClicked();
				yield return C.Jon.Say("Nyeah, I don't wanna axe that... Maybe there's something more useless to smash", 9);
			}
			else if (item == I.Axe && mouseOver.ClickableType == eClickable.Character)
			{
				yield return C.Jon.FaceDown();
				yield return C.Jon.Say("I ain't giving away my sweet axe!", 10);
				yield return C.Jon.FaceClicked();
				yield return C.Jon.Say("And I shouldn't go chopping on people too much", 11);
			}
			else if (item == I.Axe)
			{
				yield return C.Jon.FaceDown();
				yield return C.Jon.Say("Yeah nah, I don't wanna blunt up my favourite axe", 12);
			}
			else if (mouseOver == C.Stent)
			{
				C.Jon.WalkToClicked(false);
				yield return C.Jon.Say("Hey check it out Stent!", 13);
				yield return C.Stent.Say("Stop showing me every bit of junk you pick up", 0);
			}
			else if (mouseOver == C.Juice)
			{
				C.Jon.WalkToClicked(false);
				yield return C.Jon.Say("Yo Juice, feast your eyeballs on this!", 14);
				yield return C.Juice.Say("Sure Murphy, very nice", 0);
			}
			else if (item == I.RoboDog)
			{
				// The item lines below are reached only for targets other than Stent and Juice.
				yield return C.Jon.Say("That don't need a brick sized object thrown through it", 15);
			}
			else if (item == I.Sign)
			{
				yield return C.Jon.Say("That doesn't need a warning sign", 16);
			}
			else if (item == I.Spanner)
			{
				yield return C.Jon.Say("That don't need power-wrenchin'!", 17);
			}
			else
			{
				yield return C.Jon.Say("Don't think that'll work", 18);
			}

			yield return E.Break;
		}
	}

	public IEnumerator OnLookAtSkyline(Hotspot hotspot)
	{
		// Skyline
		SystemQuest.StartCutscene();

		yield return C.Jon.WalkToClicked(false);
		C.Jon.FaceClicked();
		yield return SystemQuest.WaitSkip(0.5f);

		// m_windowLook is incremented after each look, so the three cases play in sequence.
		if (E.Script.m_windowLook == 0)
		{
			yield return SystemQuest.Display("The sky above the port was the colour of television, Tuned to a dead channel", 4);
			yield return SystemQuest.WaitSkip(0.5f);
			
			C.Jon.Face(eFace.Down);
			yield return C.Jon.Say("Windy yesterday, I think the antenna blew over", 27);
		}
		else
		{
			yield return SystemQuest.Display("The bustling metropocity glows beneath a tungsten sky", 5);
			
			if (E.Script.m_windowLook == 1)
			{
				yield return SystemQuest.WaitSkip(1.0f);
			
				yield return C.Jon.Say("Hey, there's my buddy Steve!", 28);
				yield return SystemQuest.WaitSkip(0.3f);
				yield return C.Jon.Say("Steve!", 29);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.Say("Steve!", 30);
				yield return SystemQuest.WaitSkip(0.8f);
				yield return C.Jon.Say("Hey Steve!", 31);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.Say("Steve!", 32);
				yield return SystemQuest.WaitSkip(1.0f);
				yield return C.Jon.Say("Steve!", 33);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.Say("Steve!", 34);
				yield return SystemQuest.WaitSkip(1.5f);
				yield return C.Jon.Say("Hey Steve!", 35);
				yield return SystemQuest.WaitSkip(2.0f);
			
				yield return C.Jon.Face(eFace.Down);
				yield return C.Jon.Say("Mustn't have seen me", 36);
			}
		}
		
		E.Script.m_windowLook++;
	
		C.Jon.Face(eFace.Down);
	
		SystemQuest.EndCutscene();
	}
}
