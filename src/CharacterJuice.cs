/*
 * Runs talk and look responses for Juice, choosing the talk by the story progress stage. Each
 * stage has a one-time scene, guarded by a named FirstOccurance flag. A click that plays no stage
 * scene, because its flag is used or no stage test passed, falls to a general chat chosen by an
 * occurrence count. The local handled flag joins these two paths: a stage branch sets it, and the
 * general chat runs only when none did. Looking at Juice shows a fixed description line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;
using System.Linq;



public class CharacterJuice : CharacterScript
{
    /// <summary>
    /// Invoked when the player interacts with this character
    /// </summary>
    public IEnumerator OnInteract()
    {

        // Becomes true only when a one-time stage scene plays; it is what keeps the general chat
        // from also running on that click.
        bool handled = false;

        // Before elec off
        if(UnityQuest.E.Script.m_progress < eProgress.PowerOff)
        {
            // Once this flag has been used before PowerOff, clicks in this stage skip the other
            // branches and go to the general talk.
            if(SystemQuest.FirstOccurance("JuiceElecOn"))
            {
                handled = true;

                // Jon walks to the clicked point and faces it before speaking; the after-slack
                // scene below skips this and speaks at once.
                yield return UnityQuest.C.Jon.WalkToClicked(forceRun:false);
                yield return UnityQuest.C.Jon.FaceClicked();

                yield return UnityQuest.C.Jon.Say("Juice", 198);
                yield return UnityQuest.C.Juice.Say("Yeah Murphy?", 31);
                yield return UnityQuest.C.Jon.Say("Any ideas how I can cut off the supply to this room?", 199);
                yield return UnityQuest.C.Juice.Say("The supply of what?", 32);
                yield return UnityQuest.C.Jon.Say("Juice", 200);
                yield return UnityQuest.C.Juice.Say("Yeah Murphy, what?", 33);
                yield return UnityQuest.C.Jon.Say("Any ideas how I can cut off the supply to this room?", 201);
                yield return UnityQuest.C.Juice.Say("Yeah I heard ya, the supply of what?", 34);
                yield return UnityQuest.C.Jon.Say("Jui... oh... um... Electricity", 202);
                yield return UnityQuest.C.Juice.Say("Ah, yes... well, I've called it in", 35);
                yield return UnityQuest.C.Juice.Say("The city's going to send a crew to disable it, we'll just have to sit tight for now", 36);
            }
        }
        // At elec off until visit slack
        else if(UnityQuest.E.Script.m_progress < eProgress.SlackbodAlive && SystemQuest.FirstOccurance("JuiceElecOff"))
        {
            // Because && short-circuits, FirstOccurance is evaluated only when progress is between
            // PowerOff and SlackbodAlive.
            handled = true;
            
            yield return UnityQuest.C.Jon.WalkToClicked(forceRun:false);
            yield return UnityQuest.C.Jon.FaceClicked();
            
            yield return UnityQuest.C.Jon.Say("I got the power off, we can get investigating now!", 203);
            yield return UnityQuest.C.Juice.Say("Go right ahead", 37);
        }
        // After visiting slack
        else if(UnityQuest.E.Script.m_progress >= eProgress.SlackbodAlive && SystemQuest.FirstOccurance("JuiceSlackAlive"))
        {
            // The slack scene runs once, on the first talk with progress at or past SlackbodAlive.
            handled = true;
            yield return UnityQuest.C.Jon.Say("Grab him Juice!", 204);
            // Juice turns left for his reply, then faces right again afterwards.
            UnityQuest.C.Juice.FaceLeft();
            yield return UnityQuest.C.Juice.Say("I'm more the passive aggressive type when it comes to confrontation", 38);
            UnityQuest.C.Juice.FaceRight();
        }


        // Default conversation
        if(!handled)
        {

            yield return UnityQuest.C.Jon.WalkToClicked(forceRun:false);
            yield return UnityQuest.C.Jon.FaceClicked();
            
            // Occurrance returns a count for the "JuiceTalkGeneral" key; cases 0, 1 and 2 each
            // play one chat and end the coroutine with yield break.
            switch(SystemQuest.Occurrance("JuiceTalkGeneral"))
            {
                case 0:
                    yield return UnityQuest.C.Jon.Say("So this is your last case yeah?", 205);
                    yield return UnityQuest.C.Juice.Say("That's right, just a day away from retirement", 39);
                    yield return UnityQuest.C.Jon.Say("Looking forward to it?", 206);
                    yield return UnityQuest.C.Juice.Say("You bet! I tell you Murphy, after thirty years on the job, you'll be happy to call it a day too", 40);
                    yield break;
                case 1:
                    yield return UnityQuest.C.Jon.Say("You got kids, Juice?", 207);
                    yield return UnityQuest.C.Juice.Say("Five of the wee rascals, the wife'll be happy to finally have me around the house, bless her", 41);
                    yield break;
                case 2:
                    yield return UnityQuest.C.Jon.Say("Stay safe Juice, wouldn't want any nasty accidents so close to retirement LOL!", 208);
                    yield return UnityQuest.C.Juice.Say("I've been at this for thirty years without trouble, what could possibly go wrong on my last day?", 42);
                    yield return UnityQuest.C.Jon.Say("Good point!", 209);
                    yield break;
            }

            // Any count other than 0, 1 or 2 skips every case and reaches this closing exchange,
            // which repeats.
            yield return UnityQuest.C.Jon.Say("So any updates on the case?", 210);
            yield return UnityQuest.C.Juice.Say("Nothing to report", 43);
        }


    }

    /// <summary>
    /// Invoked when player chooses the "look" action on this character
    /// </summary>
    public IEnumerator OnLookAt()
    {
        // Unlike talking, looking makes Jon turn toward the click without walking, then shows a
        // narration line instead of dialogue.
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Detective-Cop Franklin McJuice watches over the scene, beady eyes twinkling in the dim light", 87);
    }
}
