/*
 * Runs the title screen. On entry the room hides the gameplay GUI and shows the eyes prop. After
 * the fade, a cutscene plays the title intro and enables the start button. It enables the load
 * button only when save slot 1 holds data. The start button works in two presses, tracked by
 * m_inTute: the first press shows the tutorial display and relabels the button, and the second
 * fades out and sends the player to the Office room.
 */
using UnityEngine;
using System.Collections;


public class RoomTitlePC : RoomScript
{
	/// <summary>
	/// False until the first start press, then true, so the next start press leaves the room
	/// instead of showing the tutorial again.
	/// </summary>
	private bool m_inTute;

	public void OnEnterRoom()
	{
		// Fades out at zero duration so the screen stays dark until OnEnterRoomAfterFade fades it
		// in.
		SystemQuest.FadeOut( 0.0f, true );

		UnityQuest.E.Cursor.AnimationNonClickable = "Gui";
		UnityQuest.G.Toolbar.Visible = false;
		UnityQuest.G.Inventory.Visible = false;
		UnityQuest.G.InfoBar.Visible = false;
		SystemQuest.GetGui("Toolbar").GetInstance().GetComponent<GuiToolbarComponent>().SetQuitText( "Quit" );

		QuestScript.Prop( "Eyes" ).Visible = true;

		UnityQuest.E.Script.PlayAmbientSound("AmbientOfficeTitle");
	}

	public IEnumerator OnEnterRoomAfterFade()
	{
		SystemQuest.StartCutscene();

		SystemQuest.FadeIn( 1.0f, true );
		yield return SystemQuest.Wait( 2.0f );

		SystemAudio.Play( "Keyboard" );
		yield return SystemQuest.Wait( 1.0f );

		QuestScript.Prop( "Display" ).Animation = "Cyleria";
		QuestScript.Prop( "Display" ).Visible = true;
		SystemAudio.PlayMusic("MusicWhimsicalCriminal");
		yield return SystemQuest.Wait( 3.0f );

		SystemAudio.Play( "Keyboard" );
		yield return SystemQuest.Wait( 0.8f );

		QuestScript.Prop( "Display" ).Animation = "TitleWait";
		yield return QuestScript.Prop( "Display" ).PlayAnimationBlocking( "Title" );

		QuestScript.Hotspot( "BtnStart" ).Clickable = true;

		// Checks slot 1 because OnInteractHotspotBtnLoad restores from that same slot.
		bool hasSave = SystemQuest.GetSaveSlotData(1) != null;
		if ( hasSave ) {
			QuestScript.Hotspot( "BtnLoad" ).Clickable = true;
			QuestScript.Prop( "LoadGame" ).Visible = true;
		}

		UnityQuest.G.Toolbar.Visible = true;
		UnityQuest.G.InfoBar.Visible = true;

		SystemQuest.EndCutscene();

		yield return UnityQuest.E.Break;
	}

	public IEnumerator OnInteractHotspotBtnStart( Hotspot hotspot )
	{
		SystemAudio.Play( "KeyboardEnter");
		yield return SystemQuest.Wait( 0.1f );
		
		if ( !m_inTute )
		{
			// Disables the start button during the one-second wait so a repeat click cannot run
			// before m_inTute is set.
			QuestScript.Hotspot( "BtnLoad" ).Clickable = false;
			QuestScript.Prop( "LoadGame" ).Visible = false;
			QuestScript.Hotspot( "BtnStart" ).Clickable = false;
			UnityQuest.G.InfoBar.Visible = true;
			UnityQuest.G.Inventory.Visible = true;

			QuestScript.Prop( "Display" ).Animation = "Tute";
			yield return SystemQuest.Wait( 1.0f );
			QuestScript.Prop( "Eyes" ).Visible = false;

			QuestScript.Hotspot( "BtnStart" ).DisplayName = "Got it!";
			QuestScript.Hotspot( "BtnStart" ).Clickable = true;
			m_inTute = true;
		}
		else
		{
			QuestScript.Prop( "Display" ).Animation = "TitleOut";
			SystemAudio.StopMusic(2.0f);
			yield return SystemQuest.FadeOut( 2.0f, false );
			yield return SystemQuest.Wait( 0.5f );

			// Restores the walk cursor that OnEnterRoom replaced with the GUI cursor.
			UnityQuest.E.Cursor.AnimationNonClickable = "Walk";
			SystemQuest.GetGui("Toolbar").GetInstance().GetComponent<GuiToolbarComponent>().SetQuitText( "Quit" );
			UnityQuest.C.Player.Room = "Office";
		}

		yield return UnityQuest.E.Break;
	}

	public IEnumerator OnInteractHotspotBtnLoad( Hotspot hotspot )
	{
		SystemAudio.Play( "KeyboardEnter");
		yield return SystemQuest.Wait( 0.1f );

		QuestScript.Prop( "Eyes" ).Visible = false;
		QuestScript.Prop( "LoadGame" ).Visible = false;
		SystemAudio.StopMusic(0.3f);

		QuestScript.Prop( "Display" ).Animation = "TitleOut";
		yield return SystemQuest.Wait( 0.4f );
		
		SystemQuest.GetGui("Toolbar").GetInstance().GetComponent<GuiToolbarComponent>().SetQuitText( "Quit" );
		UnityQuest.E.Cursor.AnimationNonClickable = "Walk";

		// Restores slot 1, which OnEnterRoomAfterFade confirmed holds data before it offered this
		// button.
		SystemQuest.RestoreSave( 1 );
	}
}
