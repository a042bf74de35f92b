/*
 * Scripts the crime scene room, keying most behaviour off the shared story stage
 * E.Script.m_progress compared against eProgress values. OnEnterRoom places characters and sets
 * props, walkable area and audio. OnEnterRoomAfterFade then plays the first-visit cutscene, a
 * one-off joke after LightsOut, or the epilogue when Jon arrives from JuiceDead. Update runs each
 * frame to fire sparks before LightsOut, swing Slackbod between the Slackbod and FoundAxe stages,
 * and choose Jon's footstep sound. Taking the wrench sets progress to LightsOut, which switches
 * most hotspot handlers from JonCantReach to their later replies. Using the matchbook on the
 * darkness then sends Jon to JuiceDead.
 */
using System.Collections;
using UnityQuest;

public class RoomCrimeScene : RoomScript
{

	/// <summary>
	/// Seconds until Slackbod's next swing; because it starts at zero, the first swing plays as
	/// soon as Update sees him idle in the Slackbod stage.
	/// </summary>
	private float m_slackbodSwingTimer;
	/// <summary>
	/// Countdown to the next spark; the first zap fires two seconds after Update starts counting,
	/// and later gaps are random.
	/// </summary>
	private float m_zapTimer = 2f;
	/// <summary>
	/// Chooses which of JonCantReach's refusal lines is spoken; the 5 matches the switch cases 0 to
	/// 4.
	/// </summary>
	private ShuffledIndex m_jonCantReachIndex = new ShuffledIndex(5);

	/// <summary>
	/// Runs before the fade-in, so placement and props are right before the room becomes visible.
	/// </summary>
	public void OnEnterRoom()
	{
		C.Jon.FootstepSoundId = 1;

		E.Script.PlayAmbientSound("AmbientInterior");

		// Arriving from any room but JuiceDead puts Jon at the entrance and brings Juice here.
		// Juice stands by the puddle at (160, -133) before LightsOut, or further left at (23,
		// -131) after it.
		if (C.Jon.LastRoom != "JuiceDead")
		{
			C.Jon.Position = new UnityEngine.Vector2(-182f, -100f);
			C.Jon.FaceRight();
			C.Juice.Room = "CrimeScene";
			if (E.Script.m_progress < eProgress.LightsOut) C.Juice.SetPosition(160f, -133f);
			else C.Juice.SetPosition(23f, -131f);
			C.Juice.FaceLeft();
		}
		else
		{
			// Coming back from JuiceDead, the Darkness overlay left on by the blackout is hidden
			// so the room shows; Jon's position is not set in this branch.
			Prop("Darkness").Visible = false;
			C.Jon.FaceRight();
		}

		// From LightsOut on the sparks are gone, and walkable area 1 is used instead of the starting one.
		if (E.Script.m_progress >= eProgress.LightsOut)
		{
			Prop("Zap").Visible = false;
			Prop("ZapParticle").Visible = false;
			R.Current.ActiveWalkableArea = 1;
		}

		// The low ambient track only starts before the ConversationWithJuice stage.
		if (E.Script.m_progress < eProgress.ConversationWithJuice)
		{
			SystemAudio.PlayMusic("MusicAmbientCriminalLow", 0.5f);
		}

	}

	/// <summary>
	/// Picks one of three sequences after the fade: the intro cutscene on the first visit, a
	/// one-off joke on a later visit past LightsOut, or the epilogue when arriving from JuiceDead.
	/// </summary>
	public IEnumerator OnEnterRoomAfterFade()
	{

		if (C.Jon.LastRoom != "JuiceDead")
		{

			if (R.Current.FirstTimeVisited)
			{
				// The cutscene and the camera override at (0, 0) hold the view while Jon walks in
				// stages and talks with Juice; both are undone at the end.
				SystemQuest.StartCutscene();
				E.Camera.SetPositionOverride(0f, 0f, 0.5f);
				yield return C.Jon.WalkTo(-147f, -103f, false);
				yield return SystemQuest.Wait(0.5f);
				yield return C.Jon.Say("Holy shitballs doods!", 148);
				yield return C.Jon.WalkTo(-46f, -124f, false);
				yield return C.Jon.Say("What happened to that guy, man?", 149);
				yield return C.Jon.WalkTo(51f, -132f, false);
				yield return C.Jon.FaceUp();
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.Say("Where's his face and organs?!", 150);
				yield return C.Juice.Say("At first we thought he was rifting in here, and rifted so hard his head exploded off its neck-hole like some sort of spaceship I guess", 11);
				yield return C.Jon.FaceRight();
				yield return C.Juice.Say("But then we thought, no. This has all the hallmarks of a murder gone deadly!", 12);
				yield return C.Juice.Say("A couple of kids found him in here about an hour ago", 13);
				yield return C.Jon.FaceUp();
				yield return C.Juice.Say("They thought it was some sort of voxel game and were dressing up in the dead guys guts like a pack of gut wearers", 14);
				yield return C.Jon.Say("What a sick age we live in... two kids you say?", 151);
				yield return C.Juice.Say("Yeah, one's bad enough, but not a... y'know...", 15);
				yield return C.Jon.FaceRight();
				yield return C.Jon.Say("Pear, Juice?", 152);
				yield return C.Juice.Say("No thanks, I'm not thirsty", 16);
				yield return C.Jon.Say("Ok, ok, what sort of clues have we found?", 153);
				yield return C.Jon.FaceUp();
				yield return C.Jon.Say("This kinda thing's gotta have clues!", 154);
				yield return C.Juice.Say("Can't get close, the whole bloody puddle's gone electric", 17);
				yield return C.Juice.Say("Have a look around though, by all means", 18);
				E.Camera.ResetPositionOverride(1f);
				SystemQuest.EndCutscene();

			}
			else if (E.Script.m_progress > eProgress.LightsOut && SystemQuest.FirstOccurance("uglyjoke"))
			{

				// Runs only when progress is past LightsOut and the "uglyjoke" flag has not fired
				// before, so the exchange plays once. The first walk call is not yielded, so
				// Stent's line starts while Jon moves. The yielded WalkTo to the same point comes
				// before Jon replies.
				E.Camera.SetPositionOverride(0f, 0f, 0.5f);
				C.Jon.WalkToBackground(-76f, -120f, false);
				yield return C.Stent.Say("Jean the Baptist! That guy's a mess!", 16);
				yield return C.Jon.WalkTo(-76f, -120f, false);
				yield return C.Jon.Face(C.Stent);
				yield return C.Jon.Say("I know, right! Horrifying!", 155);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.FaceRight();
				yield return C.Jon.Say("And then there's this murder scene! LOL!", 156);
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.FaceLeft();
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Jon.FaceRight();
				yield return SystemQuest.WaitSkip(0.5f);
				yield return C.Juice.Say("Yes, very funny Murphy", 19);
				E.Camera.ResetPositionOverride(1f);
			}
		}
		else
		{
			// Epilogue after the matchbook scene: Jon's closing lines, then a move to the
			// DrinkJuice room.
			yield return C.Jon.Say("Well, another case successfully wrapped up!", 157);
			yield return SystemQuest.Wait(0.5f);
			C.Jon.FaceLeft();
			yield return SystemQuest.Wait(0.5f);
			yield return C.Jon.Say("Boy, I could really go for some juice right now!", 158);
			yield return SystemQuest.Wait(0.5f);
			C.Jon.Room = "DrinkJuice";
		}


        yield return E.Break;
	}

	/// <summary>
	/// From the Slackbod stage on, a walk click gets Jon's complaint; earlier stages only yield a
	/// break.
	/// </summary>
	public IEnumerator OnWalkTo()
	{
		if (E.Script.m_progress >= eProgress.Slackbod)
		{
			yield return C.Jon.Say("My bones hurt too much to stand", 159);
		}
        else
        {
            yield return E.Break;
        }
	}

	public IEnumerator UpdateBlocking()
	{
        yield return E.Break;
	}

    /// <summary>
    /// Three independent checks run every frame: sparks, Slackbod's swings and the footstep sound.
    /// </summary>
    public void Update()
    {

        // Sparks only fire before LightsOut. Random.Range with int arguments excludes its upper
        // bound, so the next gap is 2, 3, 4 or 5 seconds, which keeps the timer positive and the
        // countdown going.
        if (E.Script.m_progress < eProgress.LightsOut && m_zapTimer > 0f)
        {
            m_zapTimer -= UnityEngine.Time.deltaTime;
            if (m_zapTimer <= 0f)
            {
                SystemAudio.Play("Zap", null);
                Prop("Zap").PlayAnimation("Zap");
                m_zapTimer = UnityEngine.Random.Range(2, 6);
            }
        }

		// Between the Slackbod and FoundAxe stages, Slackbod swings at random 0.5 to 5 second
		// gaps, but only when idle. The timer keeps falling while he is busy, so a swing that is
		// due plays as soon as he is idle again.
		if (E.Script.m_progress >= eProgress.Slackbod && E.Script.m_progress < eProgress.FoundAxe)
		{
			m_slackbodSwingTimer -= UnityEngine.Time.deltaTime;
			if (m_slackbodSwingTimer <= 0f && C.Slackbod.State == CharacterSM.eState.Idle)
			{
				m_slackbodSwingTimer = UnityEngine.Random.Range(0.5f, 5f);
				C.Slackbod.PlayAnimation("Swing");
			}
		}

        // Standing in the blood zone switches Jon to footstep sound 2, and anywhere else resets it
        // to 1, checked each frame.
        if (Hotspot("ZoneBlood").GetCharacterOnHotspot(C.Jon)) C.Jon.FootstepSoundId = 2;
        else C.Jon.FootstepSoundId = 1;

    }

    /// <summary>
    /// Walks Jon to the clicked point, faces it and moves him to the RiftZone room; look and item
    /// use on this hotspot reuse this handler.
    /// </summary>
    public IEnumerator OnInteractHotspotToRiftZone(Hotspot hotspot)
    {
        yield return C.Jon.WalkToClicked(false);
        yield return C.Jon.FaceClicked();
        C.Jon.Room = "RiftZone";
    }

    public IEnumerator OnLookAtHotspotToRiftZone(Hotspot hotspot)
    {
        yield return OnInteractHotspotToRiftZone(hotspot);
    }

    public IEnumerator OnUseInvHotspotToRiftZone(Hotspot hotspot, Inventory item)
    {
        yield return OnInteractHotspotToRiftZone(hotspot);
    }

    /// <summary>
    /// Picking up the axe hides it and makes it unclickable so it cannot be taken twice, then gives
    /// Jon I.Axe and highlights the inventory.
    /// </summary>
    public IEnumerator OnInteractPropAxe(Prop prop)
    {
        yield return C.Jon.WalkToClicked(false);
        C.Jon.FaceClicked();
        yield return C.Jon.Say("Neat-o, a bloody murder weapon!", 160);
        yield return SystemQuest.Wait(0.5f);
        C.Jon.FaceDown();
        yield return C.Jon.Say("I'd better take it as evidence", 161);
        C.Jon.FaceClicked();
        yield return SystemQuest.Wait(0.5f);
        Prop("Axe").Visible = false;
        Prop("Axe").Clickable = false;
        C.Jon.AddInventory(I.Axe, 1f);
        E.Script.HighlightInventory();
        yield return SystemQuest.Wait(0.5f);
        yield return C.Jon.Say("Evidence that I am the owner of one sweet axe!", 162);
    }

    public IEnumerator OnLookAtPropAxe(Prop prop)
    {
        yield return C.Jon.FaceClicked();
        yield return C.Display("Heavy axe, dripping with gore... lodged in the side of a wooden crate", 70);
    }

    /// <summary>
    /// Before LightsOut the electrified puddle is out of reach; afterwards Jon just refuses.
    /// </summary>
    public IEnumerator OnInteractHotspotBlood(Hotspot hotspot)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        else
        {
            C.Jon.FaceDown();
            yield return C.Jon.Say("I don't really wanna go feeling around in there", 163);
        }
    }

    public IEnumerator OnLookAtHotspotBlood(Hotspot hotspot)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return C.Display("Lake of plasma and hemoglobin... lit up periodically by sparks from a downed cable", 71);
        }
        else
        {
            yield return C.Display("Lake of plasma and hemoglobin... gleaming in the darkness", 72);
        }
    }

    /// <summary>
    /// Shared by the powerboard and wires look-at handlers; the third line depends on whether the
    /// power is still on.
    /// </summary>
    public IEnumerator OnLookAtHotspotPowerboard(Hotspot hotspot)
    {
        yield return C.Display("Powerboard... hijacked by rifters...", 73);
        yield return C.Display("Wires poured from it like entrails from a dying triceratops...", 74);
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return C.Display("Stray cable dancing as it pumped current through the bloody mess on the floor...", 75);
        }
        else
        {
            yield return C.Display("Metal arteries no longer humming with power...", 76);
        }
    }

    /// <summary>
    /// Jon walks to the powerboard first, then gets the same progress-dependent reply as the cable,
    /// wires and conduit.
    /// </summary>
    public IEnumerator OnInteractHotspotPowerboard(Hotspot hotspot)
    {
		yield return C.Jon.WalkToClicked(false);
        if (E.Script.m_progress < eProgress.LightsOut)
        {
			yield return JonCantReach();
        }
        else
        {
            yield return JonInteractWires();
        }
    }

	/// <summary>
	/// Says one refusal line chosen by m_jonCantReachIndex; a value outside 0 to 4 says nothing and
	/// only breaks.
	/// </summary>
	public IEnumerator JonCantReach()
	{
		switch (m_jonCantReachIndex.Next())
		{
			case 0: yield return C.Jon.Say("I can't reach it without being fried like an egg on a radiator that's really hot because the owner used water instead of the correct radiator fluid for their model of car, and then towed a really heavy load up hill for aaages", 164); break;
			case 1: yield return C.Jon.Say("I can't reach it while all those zippy zaps are going on", 165); break;
			case 2: yield return C.Jon.Say("I can't reach it without doing that thing where you flash black and white and you can see my skeleton", 166); break;
			case 3: yield return C.Jon.Say("Yeah, nah. I value my non-electrocuted life", 167); break;
			case 4: yield return C.Jon.Say("First I gotta shutdown the power somehow lol", 168); break;
		}
		yield return E.Break;
	}

	/// <summary>
	/// Shared refusal for the powerboard, cable, wires and conduit once the power is out.
	/// </summary>
	public IEnumerator JonInteractWires()
	{
		yield return C.Jon.Say("I'm not messing with the wiring, even with the power out", 169);
	}

    public IEnumerator OnLookAtHotspotCable(Hotspot hotspot)
    {
        yield return C.Display("The frayed end of the torn wire lay in the bloody pool- like an electric noodle in a bowl of cyberamen", 77);
    }

    /// <summary>
    /// Unlike the powerboard handler, Jon does not walk here before replying.
    /// </summary>
    public IEnumerator OnInteractHotspotCable(Hotspot hotspot)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        else
        {
            yield return JonInteractWires();
        }
    }

    public IEnumerator OnLookAtHotspotWires(Hotspot hotspot)
    {
        yield return OnLookAtHotspotPowerboard(hotspot);
    }

    /// <summary>
    /// Jon only turns toward the wires before the progress-dependent reply.
    /// </summary>
    public IEnumerator OnInteractHotspotWires(Hotspot hotspot)
    {
        C.Jon.FaceClicked();
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        else
        {
            yield return JonInteractWires();
        }
    }

    public IEnumerator OnLookAtHotspotSofa(Hotspot hotspot)
    {
        C.Jon.FaceClicked();
        yield return C.Jon.Say("Wasted a lot of my youth in a back-alley rift joint crashed on a rotting sofa like this one", 170);
    }

    public IEnumerator OnInteractHotspotSofa(Hotspot hotspot)
    {
        C.Jon.FaceClicked();
        yield return C.Jon.Say("LOL, I'm not touching that soggy thing, probably catch hep-Z again", 171);
    }

    public IEnumerator OnLookAtHotspotCrate(Hotspot hotspot)
    {
        yield return C.Display("The startlingly boring crate loomed boringly", 78);
    }

    public IEnumerator OnInteractHotspotCrate(Hotspot hotspot)
    {
        C.Jon.FaceClicked();
        yield return C.Jon.Say("Eh. Looks heavy and uninteresting", 172);
    }

    public IEnumerator OnLookAtHotspotBarrel(Hotspot hotspot)
    {
        yield return C.Display("In the future, barrels had advanced to the point where they hardly ever exploded when you shot them anymore, making their inclusion in video games even more contrived", 79);
    }

    public IEnumerator OnInteractHotspotBarrel(Hotspot hotspot)
    {
        yield return OnInteractHotspotCrate(hotspot);
    }

    /// <summary>
    /// Jon's remark that the conduit comes from outside is only given before LightsOut.
    /// </summary>
    public IEnumerator OnLookAtHotspotConduit(Hotspot hotspot)
    {
        yield return C.Display("A conduit ran from behind the wall to the power-board", 80);
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            C.Jon.FaceClicked();
            yield return C.Jon.Say("Seems to come from outside", 173);
        }
    }

    public IEnumerator OnInteractHotspotConduit(Hotspot hotspot)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        else
        {
            yield return JonInteractWires();
        }
    }

    public IEnumerator OnLookAtHotspotGore(Hotspot hotspot)
    {
        yield return C.Display("Body parts of multiple victims are scattered around the scene", 81);
    }

    public IEnumerator OnInteractHotspotGore(Hotspot hotspot)
    {
        // Gore is also out of reach before LightsOut; afterwards Jon declines it.
        if (E.Script.m_progress < eProgress.LightsOut) yield return JonCantReach();
		else yield return C.Jon.Say("I don't think there's any good bits worth taking, they're all second rate cuts", 174);
    }

    /// <summary>
    /// The Fore crate and barrel hotspots reuse the handlers of their back counterparts.
    /// </summary>
    public IEnumerator OnInteractHotspotCrateFore(Hotspot hotspot)
    {
        yield return OnInteractHotspotCrate(hotspot);
    }

    public IEnumerator OnLookAtHotspotCrateFore(Hotspot hotspot)
    {
        yield return OnLookAtHotspotCrate(hotspot);
    }

    public IEnumerator OnInteractHotspotBarrelFore(Hotspot hotspot)
    {
        yield return OnInteractHotspotBarrel(hotspot);
    }

    public IEnumerator OnLookAtHotspotBarrelFore(Hotspot hotspot)
    {
        yield return OnLookAtHotspotBarrel(hotspot);
    }

    public IEnumerator OnLookAtPropWrench(Prop prop)
    {
        yield return C.Display("The power-wrench was busy holding the door open", 82);
		yield return E.Break;
    }

    /// <summary>
    /// Before the Slackbod stage, Jon only comments. After that, taking the wrench shuts the door
    /// and plays the blackout fight, setting progress to LightsOut. That stops the sparks in Update
    /// and switches the hotspot handlers and the next OnEnterRoom to their after-blackout branches.
    /// </summary>
    public IEnumerator OnInteractPropWrench(Prop prop)
    {
		if (E.Script.m_progress < eProgress.Slackbod)
		{
			C.Jon.FaceClicked();
			C.Jon.Say("It's more useful holding up the door", 175);
		}
        else
        {
			yield return C.Display("Pain arcing hot lightning through aching muscles, I made a grab for the power-wrench", 83);
			SystemAudio.Play("GarageDoorSlamInside", null);
			// Darkness covers the room and takes clicks, so look, interact and item use go to its
			// handlers until the matchbook removes it.
			Prop("Darkness").Visible = true;
			Prop("Darkness").Clickable = true;
			Prop("DoorShut").Visible = true;
			Prop("Wrench").Visible = false;
			Prop("Wrench").Clickable = false;
			E.Script.m_progress = eProgress.LightsOut;
			E.Camera.Shake(2f, 0f, 0.25f);
            yield return C.Jon.Say("Get him Stent! Cleave his head in with this baby!", 176);
			yield return SystemQuest.WaitSkip(1.5f);
			// Stent is moved three times during the fight, to (-58, -180), (40, -26) and (64,
			// -68), following the action in the dark.
			C.Stent.SetPosition(-58f, -180f);
            yield return C.Stent.Say("Can't see a damn thing, where is the mechanical bastard?", 17);
			yield return SystemQuest.WaitSkip(1f);
            yield return C.Slackbod.Say("Blaarrgghz!", 0);
			C.Slackbod.Visible = false;
            // The fade colour becomes white so each fade acts as a flash. The old colour is put
            // back at the end of this branch so later fades use it again.
            UnityEngine.Color oldFadeColor = SystemQuest.FadeColor;
            SystemQuest.FadeColor = UnityEngine.Color.white;
            // Each flash cuts to the fade colour at once and fades back in over 0.15 seconds with
            // a laser sound. The triggers Flash1 to Flash5 on Darkness call it during its
            // animations.
            System.Action flashDelegate = () => {
                SystemAudio.Play("Laser", null);
                SystemQuest.StartFadeOut(0f);
                SystemQuest.StartFadeIn(0.15f);
            };
			Prop("Darkness").SetTempAnimationTrigger("Flash1", flashDelegate);
			Prop("Darkness").SetTempAnimationTrigger("Flash2", flashDelegate);
			Prop("Darkness").SetTempAnimationTrigger("Flash3", flashDelegate);
			Prop("Darkness").SetTempAnimationTrigger("Flash4", flashDelegate);
			Prop("Darkness").SetTempAnimationTrigger("Flash5", flashDelegate);
			yield return Prop("Darkness").PlayAnimationBlocking("Flashes");
			yield return SystemQuest.WaitSkip(0.5f);
			yield return C.Juice.Say("Oh fek he's got an elec-gun!", 20);
			yield return SystemQuest.WaitSkip(0.5f);
			C.Stent.SetPosition(40f, -26f);
			yield return Prop("Darkness").PlayAnimationBlocking("Flashes2");
            yield return C.Stent.Say("There you are!", 18);
			SystemAudio.Play("SlackbodSmashed", null);
			yield return SystemQuest.WaitSkip(0.2f);
			SystemAudio.StopMusic(0.1f);
			E.Camera.Shake(4f, 0f, 0.5f);
			yield return SystemQuest.WaitSkip(0.5f);
			C.Stent.SetPosition(64f, -68f);
            yield return C.Stent.Say("That stopped him!", 19);
            yield return C.Stent.Say("Everyone ok? It's dark as a rifters arse in here!", 20);
            SystemQuest.FadeColor = oldFadeColor;
        }
		yield return E.Break;
    }

    public IEnumerator OnLookAtPropDarkness(Prop prop)
    {
        yield return C.Jon.Say("I can't see a thing!", 177);
    }

    public IEnumerator OnInteractPropDarkness(Prop prop)
    {
        yield return OnLookAtPropDarkness(prop);
    }

    /// <summary>
    /// Only the matchbook does anything here. It stages the lit aftermath (Juice dead, Slackbod
    /// asleep and visible, Jon holding a match), hides the cursor and GUI, removes the darkness and
    /// sends Jon to JuiceDead; any other item just breaks.
    /// </summary>
    public IEnumerator OnUseInvPropDarkness(Prop prop, Inventory item)
    {
        if (item == I.Matchbook)
        {
            C.Juice.SetPosition(56f, -113f);
            C.Juice.FaceLeft();
            C.Juice.AnimIdle = "Dead";
            C.Jon.AnimIdle = "Match";
            C.Jon.AnimTalk = "MatchTalk";
            C.Stent.SetPosition(23f, -52f);
            C.Stent.FaceRight();
            C.Slackbod.AnimIdle = "Asleep";
            C.Slackbod.Visible = true;
            E.Cursor.Visible = false;
            SystemAudio.Play("MatchStrike1", null);
            yield return SystemQuest.WaitSkip(1f);
            SystemAudio.Play("MatchStrike2", null);
            yield return SystemQuest.WaitSkip(1.5f);
            // The toolbar, inventory and info bar are hidden just before the match lights and are
            // not shown again in this handler.
            G.Toolbar.Visible = false;
            G.Inventory.Visible = false;
            G.InfoBar.Visible = false;
            SystemAudio.Play("MatchLight", null);
            SystemAudio.PlayMusic("MusicAmbientCriminalLow", 0.05f);
            Prop("Darkness").Visible = false;
            Prop("Darkness").Clickable = false;
            yield return SystemQuest.WaitSkip(1f);
            yield return C.Jon.Say("Oh my dayum doods! Juice has been juiced!", 178);
            yield return C.Stent.Say("Sweet Lady Buddha! You ok?", 21);
            yield return C.Jon.Room = "JuiceDead";
        }
		yield return E.Break;
    }

    /// <summary>
    /// Before LightsOut, using an item on the powerboard, cable, wires or conduit gets a
    /// can't-reach line; afterwards these handlers only break.
    /// </summary>
    public IEnumerator OnUseInvHotspotPowerboard(Hotspot hotspot, Inventory item)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        yield return E.Break;
    }

    public IEnumerator OnUseInvHotspotCable(Hotspot hotspot, Inventory item)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        yield return E.Break;
    }

    public IEnumerator OnUseInvHotspotWires(Hotspot hotspot, Inventory item)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        yield return E.Break;
    }

    public IEnumerator OnUseInvHotspotConduit(Hotspot hotspot, Inventory item)
    {
        if (E.Script.m_progress < eProgress.LightsOut)
        {
            yield return JonCantReach();
        }
        yield return E.Break;
    }
}
