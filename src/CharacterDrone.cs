/*
 * Scripts the drone character's look, talk and use-item reactions, choosing each response from
 * shared flags on UnityQuest.E.Script. While m_droneInside is false the drone is out of reach;
 * repeat talks check m_smashedGenerator and, once it is set, OnInteract moves the drone inside and
 * sets m_droneInside. After that, OnLookAt and OnInteract give their inside lines, and OnUseInv
 * accepts the axe. The axe sets m_smashedDrone, hides the drone and swaps in prop sprites through
 * animation callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;



/// <summary>
/// Responses are coroutines; each yielded Say or wait must finish before the next step runs.
/// </summary>
public class CharacterDrone : CharacterScript
{
    // How many times we've interacted with the drone while it was outside
    private int m_clicksWhileOutside = 0;
    
    /// <summary>
    /// Invoked when player chooses the "look" action on this character
    /// </summary>
    public IEnumerator OnLookAt()
    {
        // m_droneInside is shared state that only OnInteract sets here, so the look text changes
        // after the drone relocates.
        if(!UnityQuest.E.Script.m_droneInside)
        {
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("Looks like a maintenance drone's fixin' my busted up window", 233);
            yield return UnityQuest.C.Jon.Say("Say, that sign on his head looks like it could be useful!", 234);
            yield break;
        }
        else
        {
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("He's come inside to help out poor Winston", 235);
            yield break;
        }

    }
    /// <summary>
    /// Invoked when the player interacts with this character
    /// </summary>
    public IEnumerator OnInteract()
    {
        // Handle the default interaction response
        if(!UnityQuest.E.Script.m_droneInside)
        {
            UnityQuest.C.Jon.FaceUp();
            // The counter is still zero only on the first talk, so the opening exchange plays once
            // and later clicks go to the else branch.
            if(m_clicksWhileOutside == 0)
            {
                yield return UnityQuest.C.Jon.Say("Hey lil' dood, whatcha up to?", 236);
                yield return UnityQuest.C.Drone.Say("BZZT - REPAIRS TO RESIDENTIAL SUPERSTRUTURE", 0);

                yield return UnityQuest.C.Jon.Say("Cool cool...", 237);
                yield return UnityQuest.C.Jon.Say("Say, I like your hat, I could use a sweet flashing sign!", 238);
                yield return UnityQuest.C.Jon.Say("Mind if I borrow-", 239);
                yield return UnityQuest.C.Drone.Say("BZZT - INTERFERRING WITH CITY MAINTENANCE IS PUNISHABLE BY MANDITORY REALITY TELEVISION PARTICIPATION", 1);
                // Facing down after the warning line hints that the drone is out of reach from
                // this spot.
                UnityQuest.C.Jon.FaceDown();
                yield return UnityQuest.C.Jon.Say("Can't reach him out there anyway", 240);
            }
            else
            {
                yield return UnityQuest.C.Jon.Say("Hey lil' dood! Come in here where I can mess with- I mean... help... you", 241);
                yield return UnityQuest.C.Drone.Say("BZZT - CONFERRING WITH CENTRAL INTELLIGENCE", 2);
                
                // A skippable one-second pause before the drone answers, so a player click can cut
                // the wait short.
                yield return SystemQuest.WaitSkip(1f);
                
                // The drone only comes inside once m_smashedGenerator is set; until then every
                // repeat click ends on the refusal line.
                if(!UnityQuest.E.Script.m_smashedGenerator)
                {
                    yield return UnityQuest.C.Drone.Say("BZZT - INTERIOR REPAIRS NOT REQUIRED", 3);
                }
                else
                {
                    yield return UnityQuest.C.Drone.Say("BZZT - RELOCATING FOR PRIORITY REPAIR", 4);
                    
                    // The fade hides the drone and Jon jumping to their new positions, which are
                    // set while the screen is dark.
                    yield return SystemQuest.FadeOut(0.2f, true);
                    UnityQuest.C.Drone.SetPosition(233f, -30f);
                    UnityQuest.C.Drone.AnimIdle = "Idle";
                    UnityQuest.C.Drone.FaceRight();
                    // Baseline is set along with the new position and idle animation so the drone
                    // is placed correctly in its indoor spot.
                    UnityQuest.C.Drone.Baseline = -65f;
                    UnityQuest.C.Jon.FaceRight();
                    UnityQuest.C.Jon.SetPosition(113f, -79f);

                    // Setting the flag before the fade-in means the next look, talk or item use on
                    // the drone takes its inside branch.
                    UnityQuest.E.Script.m_droneInside = true;

                    yield return SystemQuest.FadeIn(0.2f, true);
                    
                    yield return UnityQuest.C.Drone.Say("BZZT - MY GOD YOU POOR THING", 5);
                    yield return UnityQuest.C.Drone.Say("BZZT - DO NOT WORRY I WILL HAVE YOU FIXED UP IN NO TIME", 6);
                    
                }
            }
            // The increment runs after every outside talk, including the relocating one; after
            // that the count is not read, because m_droneInside is now true.
            m_clicksWhileOutside += 1;
        }

        // Handle the inside conversation
        else
        {
            // This exchange repeats unchanged on every talk while the drone is inside.
            yield return UnityQuest.C.Jon.Say("So... Can I get you a cup of tea or anything?", 242);
            yield return UnityQuest.C.Drone.Say("BZZT - INTERFERRING WITH CITY MAINTENANCE IS PUNISHABLE BY-", 7);
            yield return UnityQuest.C.Jon.Say("Yeah yeah...", 243);
        }
        yield break;
    }
    
    /// <summary>
    /// Invoked when the player uses an inventory object on this character
    /// </summary>
    public IEnumerator OnUseInv(Inventory item)
    {
        // The outside check comes before the item check, so no item, the axe included, works until
        // the drone has come inside.
        if(!UnityQuest.E.Script.m_droneInside)
        {
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("I can't reach him while he's out there", 244);
            yield return UnityQuest.C.Jon.Say("Maybe I can lure him inside somehow", 245);
        }
        else if(item == UnityQuest.I.Axe)
        {
            // m_smashedDrone limits the axe scene to a single run; later axe uses go to the
            // generic handler.
            if(UnityQuest.E.Script.m_smashedDrone == false)
            {
                // The camera override frames the scene for the cutscene and is undone by
                // ResetPositionOverride at the end.
                UnityQuest.E.Camera.SetPositionOverride(300f, 0, 0.2f);
                yield return UnityQuest.C.Jon.WalkTo(100f, -87f); UnityQuest.C.Jon.FaceRight();
                
                yield return UnityQuest.C.Jon.Say("Yo, mind if I <i>axe</i> you a question?", 246);

                //Calculate the player position for use after the animation
                Vector2 playerSpritePos = UnityQuest.C.Jon.Instance.GetComponent<CharacterComponent>().GetSprite().transform.position;

                // The "Hit" callback shakes the camera, hides the drone, makes it unclickable and
                // records the smash.
                UnityQuest.C.Jon.SetTempAnimationTrigger("Hit", delegate{
                    UnityQuest.E.Camera.Shake(4f, 0f, 0.5f);
                    
                    //Hide the drone
                    UnityQuest.C.Drone.Visible = false;
                    UnityQuest.C.Drone.Clickable = false;

                    UnityQuest.E.Script.m_smashedDrone = true;
                });
                // The "Reposition" callback shows the wreck props and takes the axe from the
                // inventory.
                UnityQuest.C.Jon.SetTempAnimationTrigger("Reposition", delegate{
                
                    //Replace the sprites
                    QuestScript.Prop("Toolbox").Visible = true;
                    QuestScript.Prop("Toolbox").Clickable = true;
                    // All three props go to the sprite position taken before the animation
                    // started, so they appear where Jon's sprite was.
                    QuestScript.Prop("Toolbox").Position = playerSpritePos;
                    
                    QuestScript.Prop("Sign").Visible = true;
                    QuestScript.Prop("Sign").Clickable = true;
                    QuestScript.Prop("Sign").Position = playerSpritePos;

                    QuestScript.Prop("DroneSmashed").Visible = true;
                    QuestScript.Prop("DroneSmashed").Clickable = true;
                    QuestScript.Prop("DroneSmashed").Position = playerSpritePos;
                    // Making the hotspot non-walkable keeps Jon from walking through the wreck.
                    QuestScript.Hotspot("ObstacleDroneSmashed").Walkable = false;

                    

                    UnityQuest.C.Jon.RemoveInventory(UnityQuest.I.Axe, 1);
                    // Vector2.left is (-1, 0), so subtracting it times 41 adds 41 to x; a position
                    // of (100, -87) becomes (141, -87).
                    UnityQuest.C.Jon.Position -= Vector2.left * 41;

                });
                
                // Both callbacks are registered before the blocking animation starts, so they are
                // set when "AxeDrone" reaches its triggers.
                UnityQuest.C.Jon.FaceUp();
                yield return UnityQuest.C.Jon.PlayAnimationBlocking("AxeDrone");
                yield return SystemQuest.WaitSkip(0.5f);
                UnityQuest.C.Jon.FaceRight();
                
                yield return UnityQuest.C.Jon.Say("My god... what have I done?", 247);
                yield return SystemQuest.WaitSkip(0.5f);
                yield return UnityQuest.C.Jon.Say("My poor poor axe!", 248);
                // Ends the camera override set at the start, easing back over one second.
                UnityQuest.E.Camera.ResetPositionOverride(1f);
            }
            else
            {
                yield return UnityQuest.E.Script.UnhandledUseInv(UnityQuest.C.Drone, item);
            }
        }
        else
        {
            // Any item other than the axe, once the drone is inside, gets the shared default
            // reply.
            yield return UnityQuest.E.Script.UnhandledUseInv(UnityQuest.C.Drone, item);
        }
    }
}
