/*
 * Runs the title screen. OnEnterRoom decides from whether save slot 1 holds data which buttons
 * appear and what they are labelled, and hides the info bar and inventory. Update runs every
 * frame, swapping each button between its normal and hover animation and playing a sound whenever
 * the hovered object changes. StartGame restores the GUI and cursor that OnEnterRoom changed
 * before sending the player to "Office".
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Title menu. The "BtnRestart" prop starts a new game, and "BtnStart" continues it by loading save
/// slot 1.
/// </summary>
public class RoomTitle : RoomScript
{
    /// <summary>
    /// The hovered clickable's script name from the previous frame, or null when nothing was
    /// hovered; the sound also plays when the cursor moves off a button onto empty space.
    /// </summary>
    private string m_hoverNamePrev;
    
    public void OnEnterRoom()
    {
        UnityQuest.E.Script.PlayAmbientSound("AmbientOffice");

        bool hasSave = (SystemQuest.GetSaveSlotData(1) != null);

        if (hasSave)
        {
            QuestScript.Prop("BtnStart").Animation = "BtnContinue";
            QuestScript.Prop("BtnStart").DisplayName = "Continue Existing Game";
        }
        else
        {
            QuestScript.Prop("BtnRestart").Animation = "BtnStart";
            QuestScript.Prop("BtnRestart").DisplayName = "Start New Game";
        }
        // The continue button is clickable and visible only when a save exists.
        QuestScript.Prop("BtnStart").Clickable = hasSave;
        QuestScript.Prop("BtnStart").Visible = hasSave;

        UnityQuest.E.Cursor.AnimationNonClickable = "Gui";

        UnityQuest.G.InfoBar.Visible = false;
        UnityQuest.G.Inventory.Visible = false;

        SystemAudio.PlayMusic("MusicVangelisCriminal", 0.1f);
    }
    
    public void Update()
    {
        // Null when nothing clickable is under the mouse, so no button matches and each shows its
        // normal animation.
        string hoverName = (SystemQuest.GetMouseOverClickable() == null) ? null : SystemQuest.GetMouseOverClickable().ScriptName;

        bool hasSave = (SystemQuest.GetSaveSlotData(1) != null);
        if (hasSave)
        {
            QuestScript.Prop("BtnStart").Animation = (hoverName == "BtnStart") ? "BtnContinueHover": "BtnContinue";
        }
        else
        {
            QuestScript.Prop("BtnStart").Animation = (hoverName == "BtnStart") ? "BtnStartHover": "BtnStart";
        }
        QuestScript.Prop("BtnRestart").Animation = (hoverName == "BtnRestart") ? "BtnRestartHover": "BtnRestart";
        QuestScript.Prop("BtnQuit").Animation = (hoverName == "BtnQuit") ? "BtnQuitHover": "BtnQuit";

        // The sound plays once per change of hover target, not on every frame spent over a button.
        if (m_hoverNamePrev != hoverName)
        {
            SystemAudio.Play("MenuSelect", null);
            m_hoverNamePrev = hoverName;
        }
    }

    public IEnumerator OnInteractPropBtnQuit(Prop prop)
    {
        SystemAudio.Play("MenuSelect2", null);
        Application.Quit();
        yield return UnityQuest.E.Break;
    }

    public IEnumerator OnInteractPropBtnStart(Prop prop)
    {
        SystemAudio.Play("MenuSelect2", null);
        SystemQuest.RestoreSave(1);
        yield return UnityQuest.E.Break;
    }

    public IEnumerator OnInteractPropBtnRestart(Prop prop)
    {
        SystemAudio.Play("MenuSelect2", null);
        StartGame();
        yield return UnityQuest.E.Break;
    }

    /// <summary>
    /// Undoes the cursor and GUI changes made in OnEnterRoom, and must do so before the room change
    /// takes the player out of the title screen.
    /// </summary>
    private void StartGame()
    {
        UnityQuest.E.Cursor.AnimationNonClickable = "Walk";
        
        UnityQuest.G.InfoBar.Visible = true;
        UnityQuest.G.Inventory.Visible = true;

        UnityQuest.C.Player.Room = "Office";
    }
}
