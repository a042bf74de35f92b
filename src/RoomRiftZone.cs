/*
 * Runs the street outside the crime scene, where Jon arrives and leaves by hover-taxi. OnEnterRoom
 * places characters, props and camera before the screen fades in, choosing the layout by whether
 * Jon came from "Office" and whether this is the first visit. OnEnterRoomAfterFade then plays the
 * taxi arrival: the full introduction cutscene on the first visit, and a short arrival on later
 * ones. The remaining handlers answer look, interact and use-item clicks, and several simply
 * forward to another handler. The global m_progress value gates the powerboard, door and tape
 * responses, and using the axe on the powerboard advances it to PowerOff.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RoomRiftZone : RoomScript
{    
    /// <summary>
    /// Set at the start of OnFirstUsePropDoorSlammed and checked by both the look and interact door
    /// handlers, so the first conversation with Juice through the door plays once, whichever verb
    /// triggers it; the flag is set before any yield, so it stays set even if that sequence is cut
    /// short.
    /// </summary>
    private bool m_lookedAtClosedDoor;

    /// <summary>
    /// The argument 4 matches the four cases 0 to 3 of the switch in OnInteractPropDoorSlammed;
    /// keep the two in step when adding or removing lines.
    /// </summary>
    private ShuffledIndex m_juiceResponse = new ShuffledIndex(4);

    /// <summary>
    /// Juice is moved to this point every time before he speaks from behind the slammed door, in
    /// both door conversations.
    /// </summary>
    private static readonly Vector2 JUICEINSIDEPOS = new Vector2(432, 34);

    public void OnEnterRoom()
    {
        UnityQuest.C.Jon.FootstepSoundId = 1;

        // Arriving from "Office" means arriving by taxi: Jon is hidden here and only becomes
        // visible when the taxi door opens in OnEnterRoomAfterFade.
        if (UnityQuest.C.Jon.LastRoom == "Office")
        {        
            // From Office
            UnityQuest.C.Jon.Visible = false;
            UnityQuest.C.Jon.Position = new Vector2(-346, -20);
            UnityQuest.C.Jon.Face(eFace.Right);
            // Holds the camera at the far left where the taxi pulls in; ResetPositionOverride in
            // OnEnterRoomAfterFade releases it.
            UnityQuest.E.Camera.SetPositionOverride(-1000, 0, 0);

            // The taxi stays hidden until its arrival animation starts after the fade.
            QuestScript.Prop("Taxi").Visible = false;
            // On the first visit the music is stopped and Stent and Juice are placed for the
            // introduction. StartFadeOut(0) leaves the screen dark, so the opening narration in
            // OnEnterRoomAfterFade appears over black until FadeIn(1).
            if (UnityQuest.R.Current.FirstTimeVisited)
            {                
                SystemAudio.StopMusic(4f);

                UnityQuest.C.Stent.Position = new Vector2(-75, -84);
                UnityQuest.C.Stent.Face(eFace.Left);

                UnityQuest.C.Juice.Position = new Vector2(-170, -66);
                UnityQuest.C.Juice.Face(eFace.Right);

                SystemQuest.StartFadeOut(0);
            }
            else
            {
                // On return visits the music and ambience start here, while on the first visit
                // they start only after the fade-in.
                SystemAudio.PlayMusic("MusicAmbient2", 0.5f);
                UnityQuest.E.Script.PlayAmbientSound("AmbientExterior");
            }
        }
        else
        {        
            // Any other previous room brings Jon in on foot at the right edge, facing left, with
            // no cutscene.
            UnityQuest.C.Jon.Visible = true;
            UnityQuest.C.Jon.Position = new Vector2(397, -54);
            UnityQuest.C.Jon.Face(eFace.Left);

            SystemAudio.PlayMusic("MusicAmbient2", 0.5f);
            UnityQuest.E.Script.PlayAmbientSound("AmbientExterior");
        }
    }
        
    /// <summary>
    /// Does nothing unless Jon came from "Office"; the branch must agree with the first-visit test
    /// in OnEnterRoom, which set up the black screen and the character positions this sequence
    /// relies on.
    /// </summary>
    public IEnumerator OnEnterRoomAfterFade()
    {
        if (UnityQuest.C.Jon.LastRoom == "Office")
        {            
            // From Office
            if (UnityQuest.R.Current.FirstTimeVisited)
            {
                // Shown while the screen is still black from StartFadeOut(0) in OnEnterRoom.
                yield return UnityQuest.C.Display("Stepping out onto the window sill, I hailed a hover-taxi, because it's the future", 53);

                yield return SystemQuest.WaitSkip(0.5f);
                yield return UnityQuest.C.Display("Minutes later, I stepped into the scene", 54);

                // The arrival sound starts before the fade-in, so the taxi is heard before it is
                // seen.
                SystemAudio.Play("TaxiEnter", QuestScript.Prop("Taxi").Instance.transform);
                    
                yield return SystemQuest.FadeIn(1, true);
                
                SystemAudio.PlayMusic("MusicAmbient2", 0.1f, 0f); 
                UnityQuest.E.Script.PlayAmbientSound("AmbientExterior");

                // Animation.Play() with no clip name plays the component's default clip, the
                // taxi's arrival, and the prop is made visible in the same step.
                var taxi = QuestScript.Prop("Taxi").Instance.gameObject;
                taxi.GetComponent<Animation>().Play();
                QuestScript.Prop("Taxi").Visible = true;

                // The four-second wait lets the arrival clip run before player control is taken
                // for the cutscene, which is closed by EndCutscene at the end of this branch.
                yield return SystemQuest.Wait(4);
                SystemQuest.StartCutscene();

                SystemAudio.Play("TaxiDoorOpen", QuestScript.Prop("Taxi").Instance.transform);
                QuestScript.Prop("Taxi").Animation = "TaxiOpened";
                QuestScript.Prop("Taxi").PlayAnimation("TaxiOpen");
                // Makes a white flash: the fade colour is switched to white, the screen is blanked
                // instantly, Jon is made visible underneath, and it fades back in over 0.15 s.
                // prevCol is restored afterwards, otherwise every later fade would also be white.
                Color prevCol = SystemQuest.FadeColor;
                SystemQuest.FadeColor = Color.white;
                yield return SystemQuest.Wait(0.15f);

                yield return SystemQuest.FadeOut(0, true);        
                UnityQuest.C.Jon.Visible = true;
                yield return SystemQuest.FadeIn(0.15f, true);

                SystemQuest.FadeColor = prevCol;

                yield return SystemQuest.WaitSkip(1.5f);
                yield return UnityQuest.C.Display("Stench of fresh solder and stale street-ramen, reminder that i'd missed another meal", 55);

                yield return SystemQuest.WaitSkip(0.5f);

                SystemAudio.Play("TaxiDoorClose", QuestScript.Prop("Taxi").Instance.transform);
                QuestScript.Prop("Taxi").Animation = "TaxiClosed";
                QuestScript.Prop("Taxi").PlayAnimation("TaxiClose");

                // Releases the camera hold set in OnEnterRoom, so the camera can follow Jon as he
                // walks away from the taxi.
                UnityQuest.E.Camera.ResetPositionOverride();
                yield return UnityQuest.C.Jon.WalkTo(-221, -98);
                UnityQuest.C.Jon.Face(UnityQuest.C.Stent.Position);
                yield return UnityQuest.C.Jon.Say("Yo doods!", 116);

                yield return SystemQuest.WaitSkip(0.5f);

                yield return UnityQuest.C.Stent.Say("Good you're  here", 5);
                UnityQuest.C.Stent.AnimTalk = "TalkPoint";
                yield return UnityQuest.C.Stent.Say("You know Detective-Cop Franklin McJuice", 6);
                UnityQuest.C.Stent.AnimTalk = "Talk";
                yield return UnityQuest.C.Stent.Say("He'll show you around the scene", 7);

                UnityQuest.C.Jon.Face(UnityQuest.C.Juice);
                UnityQuest.C.Juice.Face(UnityQuest.C.Jon);
                yield return UnityQuest.C.Juice.Say("Murphy", 1);
                yield return UnityQuest.C.Jon.Say("Juice", 117);
                yield return UnityQuest.C.Juice.Say("No thanks, I'm not thirsty", 2);
                yield return UnityQuest.C.Display("I was referring of course to his name, not offering a tasty beverage", 56);
                yield return UnityQuest.C.Display("Some might laugh at a hilarious back and forth like this. But this is the future, and laughter ain't gonna to stop the net-lords distributing their sci-drugs to your space-kids", 57);
                yield return SystemQuest.WaitSkip(0.5f);
                yield return UnityQuest.C.Display("Also, all laughter is banned.", 58);

                yield return SystemQuest.WaitSkip(0.5f);
                yield return UnityQuest.C.Juice.Say("Look Murphy, there's been a bad murder-killing!", 3);
                UnityQuest.C.Juice.FaceRight();
                yield return UnityQuest.C.Juice.Say("I'll take you to the body", 4);
                yield return UnityQuest.C.Juice.WalkTo(-147, -93, true);

                // Not yielded, so Juice keeps walking into the background while Jon walks and
                // Stent speaks.
                UnityQuest.C.Juice.WalkToBackground(393, -61);

                yield return SystemQuest.Wait(1);

                // Centres the camera between Stent and Jon's destination x of 60; with Stent at x
                // -75, as placed in OnEnterRoom, the override is (-75 + 60) / 2 = -7.5.
                UnityQuest.E.Camera.SetPositionOverride((UnityQuest.C.Stent.Position.x + 60) / 2, 0, 2);

                yield return UnityQuest.C.Jon.WalkTo(60, -117);
                UnityQuest.C.Stent.FaceRight();
                yield return UnityQuest.C.Stent.Say("Oh, and Murphy?", 8);
                UnityQuest.C.Jon.Face(UnityQuest.C.Stent);
                yield return UnityQuest.C.Stent.Say("Hope you skipped breakfast, it's like a bad day at a jam factory in there", 9);
                UnityQuest.C.Jon.Face(UnityQuest.C.Stent);

                UnityQuest.C.Stent.FaceRight();
                yield return UnityQuest.C.Stent.Say("And I ain't talking marmalade", 10);

                yield return SystemQuest.WaitSkip(0.5f);
                UnityQuest.C.Stent.FaceLeft();
                yield return UnityQuest.C.Stent.Say("Unless it was particularly red and bloody looking marmalade", 11);

                yield return SystemQuest.WaitSkip(0.5f);

                UnityQuest.C.Stent.FaceRight();
                UnityQuest.C.Stent.AnimTalk = "TalkPoint";
                yield return UnityQuest.C.Stent.Say("Well, get your ass in there, I'm staying here to keep the plebs out", 12);
                UnityQuest.C.Stent.AnimTalk = "Talk";
                UnityQuest.C.Stent.FaceLeft();
                UnityQuest.C.Jon.FaceRight();

                // Drops the midpoint camera override before control returns to the player.
                UnityQuest.E.Camera.ResetPositionOverride();

                // Moves Juice's room assignment to "CrimeScene" at the close of the cutscene,
                // after his walk into the background.
                UnityQuest.C.Juice.Room = "CrimeScene";
                SystemQuest.EndCutscene();
            }
            else
            {
                // Not first time
                SystemAudio.Play("TaxiEnter", QuestScript.Prop("Taxi").Instance.transform);
                // Later arrivals have no fade-in, so this one-second wait between the sound and
                // the taxi appearing takes the place of the first visit's FadeIn(1).
                yield return SystemQuest.Wait(1);


                var taxi = QuestScript.Prop("Taxi").Instance.gameObject;
                taxi.GetComponent<Animation>().Play();
                QuestScript.Prop("Taxi").Visible = true;

                yield return SystemQuest.Wait(4);
                SystemQuest.StartCutscene();

                SystemAudio.Play("TaxiDoorOpen", QuestScript.Prop("Taxi").Instance.transform);
                QuestScript.Prop("Taxi").Animation = "TaxiOpened";
                QuestScript.Prop("Taxi").PlayAnimation("TaxiOpen");
                // The same white flash as on the first visit; prevCol must be restored afterwards
                // for the same reason.
                Color prevCol = SystemQuest.FadeColor;
                SystemQuest.FadeColor = Color.white;
                yield return SystemQuest.Wait(0.15f);

                yield return SystemQuest.FadeOut(0, true);        
                UnityQuest.C.Jon.Visible = true;
                yield return SystemQuest.FadeIn(0.15f, true);

                SystemQuest.FadeColor = prevCol;

                SystemAudio.Play("TaxiDoorClose", QuestScript.Prop("Taxi").Instance.transform);
                QuestScript.Prop("Taxi").Animation = "TaxiClosed";
                QuestScript.Prop("Taxi").PlayAnimation("TaxiClose");
                // Releases the camera hold set in OnEnterRoom now that Jon is out of the taxi.
                UnityQuest.E.Camera.ResetPositionOverride();
            }
        }
    }

    /// <summary>
    /// Reverses the arrival sequence. The camera is sent back to the taxi spot, the door opens, Jon
    /// walks over and is hidden, the door closes, and ClipTaxiOut plays. The 2.5 s wait lets the
    /// departure clip run before the room change. The body never reads hotspot, which is why
    /// OnInteractPropTaxi can pass null.
    /// </summary>
    public IEnumerator OnInteractHotspotToOffice(Hotspot hotspot)
    {
        UnityQuest.E.Camera.SetPositionOverride(-1000, 0, 0.5f);
        SystemAudio.Play("TaxiDoorOpen", QuestScript.Prop("Taxi").Instance.transform);
        QuestScript.Prop("Taxi").Animation = "TaxiOpened";
        QuestScript.Prop("Taxi").PlayAnimation("TaxiOpen");

        yield return UnityQuest.C.Jon.WalkToClicked();
        yield return UnityQuest.C.Jon.FaceUp();
        yield return SystemQuest.Wait(0.5f);
        UnityQuest.C.Jon.Visible = false;
        yield return UnityQuest.C.Display("I clambered into the taxi, yelling the address of my office over blown speakers that screeched out distorted bolly-dub", 59);
        yield return SystemQuest.Wait(0.5f);

        SystemAudio.Play("TaxiDoorClose", QuestScript.Prop("Taxi").Instance.transform);
        SystemAudio.Play("TaxiLeave", QuestScript.Prop("Taxi").Instance.transform);
        QuestScript.Prop("Taxi").Animation = "TaxiClosed";
        QuestScript.Prop("Taxi").PlayAnimation("TaxiClose");

        yield return SystemQuest.Wait(0.5f);

        var taxi = QuestScript.Prop("Taxi").Instance.gameObject;
        taxi.GetComponent<Animation>().Play("ClipTaxiOut");

        yield return SystemQuest.Wait(2.5f);
        // Sending Jon to "Office" is the exit whose return the LastRoom == "Office" checks in
        // OnEnterRoom and OnEnterRoomAfterFade handle.
        UnityQuest.C.Jon.Room = "Office";

        yield return UnityQuest.E.Break;
    }

    /// <summary>
    /// Looking at the ToOffice hotspot, or using any item on it, runs the full departure sequence
    /// rather than giving a description.
    /// </summary>
    public IEnumerator OnLookAtHotspotToOffice(Hotspot hotspot)
    {
        yield return OnInteractHotspotToOffice(hotspot);
    }
    public IEnumerator OnUseInvHotspotToOffice(Hotspot hotspot, Inventory item)
    {
        yield return OnInteractHotspotToOffice(hotspot);
    }
    /// <summary>
    /// As with ToOffice, looking at ToCrimeScene or using any item on it just walks Jon through.
    /// </summary>
    public IEnumerator OnLookAtHotspotToCrimeScene(Hotspot hotspot)
    {
        yield return OnInteractHotspotToCrimeScene(hotspot);
    }
    public IEnumerator OnUseInvHotspotToCrimeScene(Hotspot hotspot, Inventory item)
    {
        yield return OnInteractHotspotToCrimeScene(hotspot);
    }
    /// <summary>
    /// No progress check is made here; the only gate is that the axe-on-powerboard sequence makes
    /// the ToCrimeScene hotspot unclickable.
    /// </summary>
    public IEnumerator OnInteractHotspotToCrimeScene(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        yield return UnityQuest.C.Jon.FaceUp();
        UnityQuest.C.Jon.Room = "CrimeScene";
    }
        
    public IEnumerator OnInteractHotspotPowerboard(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkTo(268, -75);
        yield return UnityQuest.C.Jon.FaceClicked();
        // The test relies on the order of eProgress values, so any stage at or after PowerOff gets
        // the smashed-wires line.
        if (UnityQuest.E.Script.m_progress < eProgress.PowerOff)
        {
            yield return UnityQuest.C.Jon.Say("The panel's bolted on with like bolts or something. I can't get it open", 118);
        }
        else
        {
            yield return UnityQuest.C.Jon.Say("I'm not sticking my hand in a mess of smashed up wires LOL!", 119);
        }
    }

    /// <summary>
    /// The smashing sequence runs only for the axe and only before PowerOff; every other case is
    /// passed to UnhandledUseInv.
    /// </summary>
    public IEnumerator OnUseInvHotspotPowerboard(Hotspot hotspot, Inventory item)
    {
        if (item == UnityQuest.I.Axe)
        {
            if (UnityQuest.E.Script.m_progress < eProgress.PowerOff)
            {
                UnityQuest.E.Camera.SetPositionOverride(354, 0, 0.5f);
                yield return UnityQuest.C.Jon.WalkTo(401, -57);
                yield return UnityQuest.C.Jon.FaceClicked();
                yield return UnityQuest.C.Jon.Say("Wiieew!", 120);
                UnityQuest.C.Jon.FaceUp();

                // The triggers are registered before PlayAnimationBlocking("Axe"), whose named
                // "Hit" and "Reposition" triggers fire these callbacks. All the state changes of
                // the sequence happen inside the Hit callback: the smashed powerboard, the slammed
                // door becoming visible and clickable, m_progress becoming PowerOff, the renamed
                // hotspot and the disabled ToCrimeScene exit.
                UnityQuest.C.Jon.SetTempAnimationTrigger("Hit", () => 
                {
                    UnityQuest.E.Camera.Shake(4f, 0, 0.5f);
                    QuestScript.Prop("PowerboardSmashed").Visible = true;
                    QuestScript.Prop("DoorSlammed").Visible = true;
                    QuestScript.Prop("DoorSlammed").Clickable = true;
                    UnityQuest.E.Script.m_progress = eProgress.PowerOff;
                    QuestScript.Hotspot("Powerboard").DisplayName = "Ex-Powerboard";
                    QuestScript.Hotspot("ToCrimeScene").Clickable = false;
                    // Uses the drawn sprite's world position rather than the character Position,
                    // so the sparks appear where Jon is actually shown.
                    var jonPos = (Vector2)UnityQuest.C.Jon.Instance.GetComponent<CharacterComponent>().
                                    GetSprite().transform.position;

                    var axeSparks = Object.Instantiate(SystemQuest.GetSpawnablePrefab("EffectAxeSparks"),
                                                       jonPos, Quaternion.identity);
                    // An x scale of -1 mirrors the spark effect horizontally.
                    axeSparks.transform.localScale = new Vector3(-1, 1, 1);
                } );

                UnityQuest.C.Jon.SetTempAnimationTrigger("Reposition", () => 
                {
                    // Shifts Jon 41 units left to line up with the animation's end pose; from
                    // (401, -57) he ends at (360, -57).
                    UnityQuest.C.Jon.Position += Vector2.left * 41;
                } );

                yield return UnityQuest.C.Jon.PlayAnimationBlocking("Axe");

                // The camera override set before the swing is released only after the blocking
                // animation has finished.
                UnityQuest.E.Camera.ResetPositionOverride();
                yield return SystemQuest.WaitSkip(1f);
                yield return UnityQuest.C.Jon.Say("Blizzard! That should take care of the power inside!", 121);
                UnityQuest.E.Script.HighlightInventory();
            }
            else
            {
                yield return UnityQuest.E.Script.UnhandledUseInv(hotspot, item);
            }
        }
        else
        {
            yield return UnityQuest.E.Script.UnhandledUseInv(hotspot, item);
        }
    }

    /// <summary>
    /// Shared first-encounter dialogue for the slammed door, reached from both the look and
    /// interact handlers while m_lookedAtClosedDoor is false.
    /// </summary>
    IEnumerator OnFirstUsePropDoorSlammed(Prop prop)
    {
        m_lookedAtClosedDoor = true;

        yield return UnityQuest.C.Jon.WalkToClicked();
        yield return UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Jon.Say("Huh, the door's slammed shut, when did that happen?", 122);

        UnityQuest.C.Juice.SetPosition(JUICEINSIDEPOS);
        yield return UnityQuest.C.Juice.Say("Hey, get me outta here! It's pitch black!", 5);
        yield return UnityQuest.C.Jon.Say("No biggie Juice, I'll just lift it up again", 123);
        yield return UnityQuest.C.Juice.Say("Hurry! I can't breathe in here!", 6);
        yield return UnityQuest.C.Display("I struggled with the heavy door, manly biceps flexing like a wobbly trifle", 60);
        yield return UnityQuest.C.Jon.FaceDown();
        yield return UnityQuest.C.Jon.Say("Yeah that's not happening", 124);
        yield return UnityQuest.C.Jon.FaceUp();
        yield return UnityQuest.C.Jon.Say("Give us a hand, Juice", 125);
        yield return UnityQuest.C.Juice.Say("I can't see, its pitch b-Gah!", 7);
        yield return UnityQuest.C.Juice.Say("Stepped on something. I think there's something moving in here!", 8);
        yield return UnityQuest.C.Jon.Say("LOL", 126);
        yield return UnityQuest.C.Juice.Say("Get Stent to help!", 9);
        yield return UnityQuest.C.Jon.Say("Jeez, relax already, I'm taking care of it", 127);
    }

    /// <summary>
    /// After the first encounter, looking gives a one-line remark without walking over.
    /// </summary>
    public IEnumerator OnLookAtPropDoorSlammed(Prop prop)
    {
        if (!m_lookedAtClosedDoor)
        {
            yield return OnFirstUsePropDoorSlammed(prop);
        }
        else
        {
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("That door's heavy as a Harkonnen without a suspensor belt", 128);
        }

        yield return UnityQuest.E.Break;
    }
    
    /// <summary>
    /// After the first encounter, Jon walks over, says one of four lines chosen by m_juiceResponse,
    /// and Juice always answers with the same reply.
    /// </summary>
    public IEnumerator OnInteractPropDoorSlammed(Prop prop)
    {
        if (!m_lookedAtClosedDoor)
        {
            yield return OnFirstUsePropDoorSlammed(prop);
        }
        else
        {
            yield return UnityQuest.C.Jon.WalkToClicked();
            yield return UnityQuest.C.Jon.FaceClicked();
            switch(m_juiceResponse.Next())
            {
                case 0: yield return UnityQuest.C.Jon.Say("Alright Juice?", 129); break;
                case 1: yield return UnityQuest.C.Jon.Say("Hey Juice, while you're in there see if you can do some police work for once and solve this case will ya?", 130); break;
                case 2: yield return UnityQuest.C.Jon.Say("Need anything Juice?", 131); break;
                case 3: yield return UnityQuest.C.Jon.Say("Might need some help lifting this dumb thing", 132); break;
            }
            UnityQuest.C.Juice.SetPosition(JUICEINSIDEPOS);
            yield return UnityQuest.C.Juice.Say("Just get me out!", 10);
        }

        yield return UnityQuest.E.Break;
    }

    /// <summary>
    /// The spanner is handled only when m_progress equals exactly StentReplacedWithSign, not at any
    /// later stage, and it is then passed to HandleInventory with Stent as the target rather than
    /// the door.
    /// </summary>
    public IEnumerator OnUseInvPropDoorSlammed(Prop prop, Inventory item)
    {
        if (item == UnityQuest.I.Axe)
        {
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("It'd take me weeks to chop through that thing", 133);
        }
        else if (item == UnityQuest.I.Spanner && UnityQuest.E.Script.m_progress == eProgress.StentReplacedWithSign)
        {
            yield return SystemQuest.HandleInventory(UnityQuest.C.Stent, item);
        }
        else
        {
            yield return UnityQuest.E.Script.UnhandledUseInv(prop, item);
        }
    }

    public IEnumerator OnLookAtHotspotBollard(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceClicked();

        // Reads the same "leapfrog" key that OnInteractHotspotBollard passes to FirstOccurance, so
        // this remark depends on whether the leapfrog has happened.
        if (SystemQuest.GetOccuranceCount("leapfrog") == 0)
        {
            yield return UnityQuest.C.Jon.Say("Everyone loves a bollard!", 134);
        }
        else
        {
            yield return UnityQuest.C.Jon.Say("Not a fan of bollards", 135);
        }
    }

    /// <summary>
    /// The second bollard hotspot shares all of the first bollard's responses.
    /// </summary>
    public IEnumerator OnLookAtHotspotBollard2(Hotspot hotspot)
    {
        yield return OnLookAtHotspotBollard(hotspot);
    }

    public IEnumerator OnInteractHotspotBollard(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceClicked();

        // Only the first interaction plays the leapfrog narration; later ones fall back to the
        // look handler.
        if (SystemQuest.FirstOccurance("leapfrog"))
        {
            yield return UnityQuest.C.Display("I moved to stylishly leapfrog one of the bollards and narrowly avoided clearing its height", 61);
            yield return UnityQuest.C.Display("Hours later I was able to uncurl from fetal position and stand again", 62);
        }
        else
        {
            yield return OnLookAtHotspotBollard(hotspot);
        }
    }
    
    public IEnumerator OnInteractHotspotBollard2(Hotspot hotspot)
    {
        yield return OnInteractHotspotBollard(hotspot);
    }
    
    public IEnumerator OnLookAtHotspotPoster(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Faded poster for Nu-mod outfit 'Louie D and the Weatheralls'", 63);
    }

    public IEnumerator OnInteractHotspotPoster(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceDown();
        yield return UnityQuest.C.Jon.Say("I'm a neo-rocker dood, we hate those nu-mod toffs!", 136);
    }
    
    public IEnumerator OnLookAtHotspotDoor(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("The street was lined with heavy roller-doors. Plated aluminium securing the mostly abandoned warehouses from squatters", 64);
    }

    public IEnumerator OnInteractHotspotDoor(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Jon.Say("No way am I getting in there", 137);
    }
    
    public IEnumerator OnLookAtHotspotDrone(Hotspot hotspot)
    {
        // Evaluated once and kept, so both checks below see the same answer; only the first look
        // walks Jon over and adds the extra narration.
        bool first = SystemQuest.FirstOccurance("dronelook");
        if (first)
        {
            yield return UnityQuest.C.Jon.WalkToClicked();
        }
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Crashed drone-copter lay abandoned in the street", 65);
        if (first)
        {
            yield return UnityQuest.C.Display("Air Traffic had given up on tracking unmanned aircraft years ago. Wiping out a drone was almost considered a public service", 66);
            yield return UnityQuest.C.Jon.Say("Bloody sky-spam!", 138);
        }
    }

    public IEnumerator OnInteractHotspotDrone(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Jon.Say("Looks like it's been stripped of parts already", 139);
    }
    
    public IEnumerator OnLookAtHotspotTape(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Police tape was strung up around the scene. Coloured polymer warding away traffic", 67);
    }

    public IEnumerator OnInteractHotspotTape(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        UnityQuest.C.Jon.FaceClicked();
        // Before SignPlaced, touching the tape starts Stent's complaint; from SignPlaced onward,
        // Jon gives a short remark instead.
        if (UnityQuest.E.Script.m_progress < eProgress.SignPlaced)
        {
            yield return UnityQuest.C.Jon.Say("That tape sure looks shiny!", 140);
            UnityQuest.C.Stent.Face(UnityQuest.C.Jon);
            yield return UnityQuest.C.Stent.Say("Delilah's beard Murphy! Leave that alone!", 13);
            UnityQuest.C.Jon.Face(UnityQuest.C.Stent);
            yield return UnityQuest.C.Stent.Say("If I had some tape to spare I'd have put it all the way around and wouldn't be standing here like a chump warding off foot traffic", 14);
            yield return UnityQuest.C.Jon.Say("<i>What</i> foot traffic?", 141);
            yield return UnityQuest.C.Stent.Say("<i>Potential</i> foot traffic", 15);
            yield return UnityQuest.C.Jon.Say("What evs", 142);
            // Turns Stent back to the left-facing pose he is left in at the end of the
            // introduction cutscene.
            UnityQuest.C.Stent.FaceLeft();
        }
        else
        {
            yield return UnityQuest.C.Jon.Say("Balls! Can't get it off with my bare hands", 143);
            UnityQuest.C.Jon.FaceDown();
            yield return UnityQuest.C.Jon.Say("Don't really need it anyway", 144);
        }
    }
    
    /// <summary>
    /// Both tape hotspots share the same look, interact and use-item responses.
    /// </summary>
    public IEnumerator OnLookAtHotspotTape2(Hotspot hotspot)
    {
        yield return OnLookAtHotspotTape(hotspot);
    }

    public IEnumerator OnInteractHotspotTape2(Hotspot hotspot)
    {
        yield return OnInteractHotspotTape(hotspot);
    }

    public IEnumerator OnLookAtHotspotLight(Hotspot hotspot)
    {
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Cheap algae-lamp mounted above the door provided meagre illumination", 68);
    }

    public IEnumerator OnInteractHotspotLight(Hotspot hotspot)
    {
        yield return UnityQuest.C.Jon.WalkToClicked();
        UnityQuest.C.Jon.FaceClicked();
        yield return OnJonCantReach();
    }

    /// <summary>
    /// A shared "Can't reach" reply, used here by the light hotspot.
    /// </summary>
    public IEnumerator OnJonCantReach()
    {
        yield return UnityQuest.C.Jon.Say("Can't reach", 145);
    }

    /// <summary>
    /// The skyline description is handled by the global script's shared OnLookAtSkyline.
    /// </summary>
    public IEnumerator OnLookAtHotspotSkyline(Hotspot hotspot)
    {
        yield return UnityQuest.E.Script.OnLookAtSkyline(hotspot);
        yield return UnityQuest.E.Break;
    }

    public IEnumerator OnLookAtPropTaxi(Prop prop)
    {
        UnityQuest.C.Jon.FaceClicked();
        yield return UnityQuest.C.Display("Travelling by hover-taxi was quicker than by hover-bike, and didn't require you to tuck your pants into your sock to avoid getting hover-bike-chain grease on your leg", 69);
    }

    /// <summary>
    /// Clicking the taxi prop leaves exactly as the ToOffice hotspot does; null is passed because
    /// that handler never uses its hotspot argument.
    /// </summary>
    public IEnumerator OnInteractPropTaxi(Prop prop)
    {
        yield return OnInteractHotspotToOffice(null);
    }

    public IEnumerator OnUseInvHotspotTape(Hotspot hotspot, Inventory item)
    {
        // Only the axe gets a reply on the tape.
        if (item == UnityQuest.I.Axe)
        {
            yield return UnityQuest.C.Jon.WalkToClicked();
            UnityQuest.C.Jon.FaceClicked();
            yield return UnityQuest.C.Jon.Say("The axe is too blunt to cut through", 146);
        }
        yield return UnityQuest.E.Break;
    }
    
    public IEnumerator OnUseInvHotspotTape2(Hotspot hotspot, Inventory item)
    {
        yield return OnUseInvHotspotTape(hotspot, item);
    }
    
    public IEnumerable JonDontNeedTape()
    {
        UnityQuest.C.Jon.FaceDown();
        yield return UnityQuest.C.Jon.Say("Don't really need it anyway", 147);
    }
}
