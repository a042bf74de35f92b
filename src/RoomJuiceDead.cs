/*
 * Stages Juice's dying scene and then sets up the crime scene. OnEnterRoom poses Jon and Juice
 * with special animations, text positions and a draw baseline, and saves Juice's current position.
 * OnEnterRoomAfterFade plays the skippable dialogue, switches Juice to the dead idle, fades out
 * and shows narration. It then sets progress to JuiceDeadDead and moves both characters to
 * CrimeScene with Jon's normal settings restored. The saved position is shared state, so
 * OnEnterRoom must run before the coroutine reaches its setup step.
 */
using UnityEngine;
using System.Collections;

public class RoomJuiceDead : RoomScript
{
	private Vector2 m_juicePosOld;

	public RoomJuiceDead()
	{
	}
	
	public void OnEnterRoom()
	{
		UnityQuest.C.Jon.FaceRight();
		UnityQuest.C.Jon.SetPosition(-22f, -64f);

		UnityQuest.C.Jon.TextPositionOverride = new Vector2(-30f, 87f);
		UnityQuest.C.Jon.AnimIdle = "JuiceDeadIdle";
		UnityQuest.C.Jon.AnimTalk = "JuiceDeadTalk";



		UnityQuest.C.Jon.Baseline = -200f;

		m_juicePosOld = UnityQuest.C.Juice.Position;

		UnityQuest.C.Juice.FaceLeft();
		UnityQuest.C.Juice.SetPosition(0f, -75f);
		UnityQuest.C.Juice.Room = "RoomOffice";
		UnityQuest.C.Juice.Room = "JuiceDead";
		UnityQuest.C.Juice.TextPositionOverride = new Vector2(119f, 73f);
		UnityQuest.C.Juice.AnimIdle = "BigDeadIdle";
		UnityQuest.C.Juice.AnimTalk = "BigDeadTalk";
	}
	
	public IEnumerator OnEnterRoomAfterFade()
	{
		SystemQuest.StartCutscene();
		yield return SystemQuest.WaitSkip(.5f);

		// juice
		yield return UnityQuest.C.Juice.Say("Arrgh, me insides! They're bleeding outta me like...", 21);
		yield return SystemQuest.WaitSkip(.5f);
		yield return UnityQuest.C.Juice.Say("like...", 22);
		yield return SystemQuest.WaitSkip(1f);
		// jon
		yield return UnityQuest.C.Jon.Say("Juice?", 179);
		yield return SystemQuest.WaitSkip(.5f);
		// juice
		yield return UnityQuest.C.Juice.Say("Aye, kinda like that...", 23);
		yield return SystemQuest.WaitSkip(.5f);
		// juice
		yield return UnityQuest.C.Juice.Say("Oooooh, it's all going hazy", 24);
		// jon
		yield return UnityQuest.C.Jon.Say("Hang in there dood, You ain't LOL'd your last meme yet!", 180);
		yield return SystemQuest.WaitSkip(.5f);
		// juice
		yield return UnityQuest.C.Juice.Say("No, that's it for me. Everything's gone all neon, like a Galway sunset...", 25);
		yield return UnityQuest.C.Juice.Say("All... yellowy-red... what's the word?", 26);
		yield return SystemQuest.WaitSkip(.5f);
		// jon
		yield return UnityQuest.C.Jon.Say("Orange, Juice?", 181);
		yield return SystemQuest.WaitSkip(1f);
		// juice
		yield return UnityQuest.C.Juice.Say("No thanks... ", 27);
		yield return SystemQuest.WaitSkip(.5f);
		yield return UnityQuest.C.Juice.Say("I'm...", 28);
		yield return SystemQuest.WaitSkip(.5f);
		yield return UnityQuest.C.Juice.Say("not...", 29);
		yield return SystemQuest.WaitSkip(1f);
		yield return UnityQuest.C.Juice.Say("Thirsty...", 30);
		yield return SystemQuest.WaitSkip(1.02f);

		// Swapped in only after the last line, so the dead pose shows once he stops talking.
		UnityQuest.C.Juice.AnimIdle = "BigDeadDead";
		
		yield return SystemQuest.WaitSkip(2f);
		// The fade is started but not awaited, and the cutscene ends here, so the narration below
		// plays while the screen fades.
		SystemQuest.StartFadeOut(6f);
		SystemQuest.EndCutscene();

		yield return UnityQuest.C.Display("I knew then that this would be no simple case of cyberjack-jennies hoochin' junk on the futu-reel...", 84);
		yield return SystemQuest.WaitSkip(.5f);
		yield return UnityQuest.C.Display("Things had gotten real dank, real fast", 85);
		yield return SystemQuest.WaitSkip(1.5f);

		// setup crime scene

		UnityQuest.E.Script.m_progress = eProgress.JuiceDeadDead;
		// Undoes the move from OnEnterRoom, putting Juice back at his earlier spot in CrimeScene.
		UnityQuest.C.Juice.SetPosition(m_juicePosOld);
		UnityQuest.C.Juice.FaceLeft();
		UnityQuest.C.Juice.Room = "CrimeScene";
		UnityQuest.C.Juice.AnimIdle = "Dead";
		
		UnityQuest.C.Stent.SetPosition(-98f, -67f);
		UnityQuest.C.Stent.FaceRight();
		
		// Restores the normal animations, baseline and text position set for this scene in
		// OnEnterRoom.
		UnityQuest.C.Jon.AnimTalk = "Talk";
		UnityQuest.C.Jon.AnimIdle = "Idle";
		UnityQuest.C.Jon.Baseline = 0f;
		UnityQuest.C.Jon.TextPositionOverride = Vector2.zero;
		UnityQuest.C.Jon.FaceLeft();
		UnityQuest.C.Jon.SetPosition(-8f, -98f);
		UnityQuest.C.Jon.Room = "CrimeScene";

		// Sets the transition fade time to zero and then fades in at once.
		SystemQuest.GetSettings().TransitionFadeTime = 0f;
		SystemQuest.FadeIn(0f, true);
		SystemAudio.StopMusic(.05f);
	}
}
