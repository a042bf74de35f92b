using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityQuest;//this adds all the available unityquest tools for use within the class.

/// <summary>
/// Room script for the office. State lives in instance fields, so it lasts only as long as this
/// script instance; drone and generator state is read from E.Script so other rooms can see it.
/// </summary>
public class RoomOffice : RoomScript {

	//placing your object declarations here with a private modifier for your own safety
	private bool m_seenNote;
	/// <summary>
	/// Set the first time the window is used after reading the note. From then on, using the window
	/// repeats the brick hint and using RoboDog picks him up.
	/// </summary>
	private bool m_gotBrickIdea;

	/// <summary>
	/// Set only by using RoboDog on the window. Once true, using the window leaves for RiftZone and
	/// entering the room plays the open-window ambience.
	/// </summary>
	private bool m_windowBroken;

	/// <summary>
	/// Counts RoboDog conversations. Values 0, 1 and 2 play fixed lines and 3 or more draw from
	/// m_roboShuffle. It is never reset.
	/// </summary>
	private int m_lookedAtRobo;

	/// <summary>
	/// Makes the welded-door cutscene and note drop happen only once; later clicks give the short
	/// lines.
	/// </summary>
	private bool m_exitDoorClicked;

	//pocket text offset
	private static readonly Vector2 ROBODOG_POCKET_TEXT_OFFSET = new Vector2(40, 81);

	/// <summary>
	/// Makes the long sulking lines to Winston play once while the drone is outside; after that the
	/// short reply is used.
	/// </summary>
	private bool m_clickedWinstonWhileDroneOutside;

	/// <summary>
	/// Makes sure the spanner is handed out only once.
	/// </summary>
	private bool m_usedToolbox;

	/// <summary>
	/// Never assigned, so it stays false and the extra toolbox line never plays.
	/// </summary>
	private bool m_hackAlwaysFalse;

	/// <summary>
	/// Built with 9 because the switch in RandomRoboDogInteraction has cases 0 to 8. Change both
	/// together or some lines stop playing.
	/// </summary>
	private ShuffledIndex m_roboShuffle = new ShuffledIndex(9);

	//All entry code should go in here
	public void OnEnterRoom(){

		//Do stuff like set idle animations and positions and what not here

		//or play music

		//disables footsteps because Jon doesn't have unique sounds lol
		C.Jon.FootstepSoundId = 0;

		// Picks the ambience from m_windowBroken so a return visit still sounds open after the
		// smash.
		if(!m_windowBroken) {
			UnityQuest.E.Script.PlayAmbientSound("AmbientOffice");
		} else {
			UnityQuest.E.Script.PlayAmbientSound("AmbientOfficeOpen");
		}

		//the part with Intro

		//If firsttimevisited is true, ie, this is your first time in this room, do stuff!
		if(R.Current.FirstTimeVisited && C.Jon.LastRoom != "RiftZone"){
			// The intro only runs on the first visit when Jon is not coming from RiftZone.
			// OnEnterRoomAfterFade checks the same thing and must stay in step with this.
			SystemAudio.PlayMusic("MusicAmbient1",0.1f,0.0f);

			//Like, show a sweet cutscene, hide the cyberjack
			R.Current.GetProp("Cyberjack").Visible = false;

			//set Jon's position to where you want them
			C.Jon.Position = new Vector2(48, -64);

			//Plays the Rift Leap animation while in this position.  Ya blowin' my mind here!
			C.Jon.AnimIdle = "Rift";

			//hide note, if it's been dropped to the floor
			QuestScript.Prop("Note").Visible = false;

		} else {

			//Otherwise, if Jon has visited beforehand, and this is a return trip, set him to be visible

			C.Jon.Visible = true;

			//sets Jon's position to this point when he enters the room
			C.Jon.Position = new Vector2(58, -50);

			//sets his animation
			C.Jon.Face(eFace.Down);

			//Check to make sure the drone is actually inside
			if(!E.Script.m_droneInside) {
				// The drone is shown and made clickable only on return visits. The intro branch
				// leaves it as it was.
				C.Drone.Visible = true;
				C.Drone.Clickable = true;
			}
		}

	}

	//Like OnEnteredRoom, but will only run after the screen is faded back in (helpful if you have text!)
	public IEnumerator OnEnterRoomAfterFade(){
		// Same condition as in OnEnterRoom, which already set up the pre-cutscene state (Cyberjack
		// hidden, Rift idle). The two must agree or the cutscene starts from the wrong pose.
		if(R.Current.FirstTimeVisited && C.Jon.LastRoom != "RiftZone"){
			//Here you can do musical cutscenes, text etc etc.  Check the Scripting API for all kinds of awesome stuff

			SystemQuest.StartCutscene();

			//Oh em gee such cinematic
			yield return SystemQuest.WaitSkip(2);
			// Sequential display ids 0 to 3 in this cutscene. Jon and Stent Say calls also pass
			// numbered ids, which look like per-character line indices, so reusing or reordering
			// them would clash.
			yield return SystemQuest.Display("The year is the year two thousand and seventeen...", 0);
			yield return SystemQuest.WaitSkip(1f);
			yield return SystemQuest.Display("...of the future", 1);
			yield return SystemQuest.WaitSkip(0.5f);
			// Fade in only after the title text, so the text shows over the faded screen.
			yield return SystemQuest.FadeIn(1.5f);
			yield return SystemQuest.WaitSkip(1.5f);

			// The phone ring goes off right after this narration, and the cut to the jacked-in
			// pose comes a second later.
			yield return SystemQuest.Display("I'd been relaxing in my office following a routine cyberjacking investigation when a call came on my net-L.I.N.K phone", 2);

			// PlayMusic above passes (name, 0.1f, 0.0f); this one-shot call passes only a name.
			SystemAudio.Play("PhoneRing");

			yield return SystemQuest.WaitSkip(1.0f);

			//Cool trick below stores colour value into a temporary variable, which we use to refade in the cutscene at the end

			var fadeCol = SystemQuest.FadeColor;

			SystemAudio.Play("SkipCutscene");//this little noise is heard throughout the game

			// A white fade of 0 seconds swaps the screen to white at once, so the prop and
			// animation changes underneath cannot be seen.
			SystemQuest.FadeColor = Color.white;
			// StartFadeOut is not yielded. With a 0-second fade it has no duration to wait for.
			SystemQuest.StartFadeOut(0);//instantaneous fade.  Let's us go back to ingame before playing the next audio

			//hide telephone, Jon gets drop beyond anim
			R.Current.GetProp("Phone").Visible = false;

			//show cyberjack
			R.Current.GetProp("Cyberjack").Visible = true;


			//Change to jacked in animations
			C.Jon.AnimIdle	= "PhoneIdle";
			C.Jon.AnimTalk	= "PhoneTalk";//doesn't animate...but just in case lol

			// FadeIn runs while the colour is still white, so this is a quick white flash. Restore
			// the colour only after it finishes.
			yield return SystemQuest.FadeIn(0.3f);

			// Restoring here means later fades in this cutscene use the saved colour.
			SystemQuest.FadeColor = fadeCol; //restore user defined colour

			yield return SystemQuest.WaitSkip(0.5f);

			//have jon talk into the phone
			yield return C.Jon.Say("Yo! This is freelance police-detective Jon Murphy P.I",19);
			yield return C.Jon.Say("What's the hap'down?",20);

			yield return SystemQuest.WaitSkip(0.5f);

			// Jon's idle is swapped to the Stent-talk pose for each Stent line and back to the
			// idle pose afterwards, because Stent has no sprite in the room. Keep each set/reset
			// pair around its Say.
			C.Jon.AnimIdle = "PhoneStentTalk";
			yield return C.Stent.Say("Muuuuurphy! It's D.I. Stent!",1);//using this like this is fine, but if you had two characters called Stent, make use of the room as the first namespace
			C.Jon.AnimIdle = "PhoneStentTalkIdle";

			yield return SystemQuest.WaitSkip(0.2f);

			C.Jon.AnimIdle = "PhoneStentTalk";
			yield return C.Stent.Say("I'm at the warehouses in the rift zone",2);
			C.Jon.AnimIdle = "PhoneStentTalkIdle";

			yield return SystemQuest.WaitSkip(0.5f);

			C.Jon.AnimIdle = "PhoneStentTalk";
			yield return C.Stent.Say("Get your cyber-ass down here, pronto!",3);
			C.Jon.AnimIdle = "PhoneStentTalkIdle";

			yield return C.Jon.Say("What's the low down Stent? I'm catchin' up on some dank memes here!",21);

			C.Jon.AnimIdle = "PhoneStentTalk";
			yield return C.Stent.Say("Murphy, just get down here!",4);
			C.Jon.AnimIdle = "PhoneStentTalkIdle";



			yield return SystemQuest.WaitSkip (0.5f);

			SystemAudio.Play("PhoneHangUp");

			yield return SystemQuest.Display("Receiver jangling in protest as I slammed it home, I pushed myself up from my neurofoam cyber-chair",3);

			SystemAudio.Play("SkipCutscene");

			// Second white cut, hiding the swap back from phone animations to the normal ones.
			SystemQuest.FadeColor = Color.white;
			SystemQuest.StartFadeOut(0);//instantaneous fade.  Let's us go back to ingame before playing the next audio

			//  Restore my usual sprites, put Jon back into talk/idle

			R.Current.GetProp("Phone").Visible = true; //put the phone back up
			// AnimIdle and AnimTalk must both go back to the defaults, or Jon keeps using the
			// phone animations for the rest of the game.
			C.Jon.AnimIdle = "Idle"; //put back in idle/talk animations
			C.Jon.AnimTalk = "Talk";
			C.Jon.Face(eFace.Right);


			// Moves Jon from the intro spot (48, -64) to (24, -53), his normal standing spot for
			// the first visit.
			C.Jon.Position = new Vector2(24, -53); //set Jon back where he should be so he's not standing with a heap of other shit

			//und restore the refade in to how it was before, for dramatic effect
			E.Camera.GetInstance().Snap();//display at camera pos immediately

			yield return SystemQuest.FadeIn(0.3f);

			// Restores the fade colour saved before the first flash.
			SystemQuest.FadeColor = fadeCol;

			// EndCutscene comes before this line so the player can skip or click right after the
			// cutscene.
			SystemQuest.EndCutscene();

			//Drops kiplets of wisdom regarding objective
			//originally: "An important update from my hyper-link network, Stent is going to be in the Warehouses in the Rift Zone"
			//but I changed this due to it being cut off accidentally
			yield return C.Jon.Say("Right, Time to go crime-solve a crime!",22);
			// Turns Jon back toward the player after he states the goal.
			C.Jon.Face(eFace.Down);

		} else {
			//show new player generic let's walk here
			if(!E.Script.m_droneInside) {
				// On return visits Jon walks in only when the drone is outside, then faces right
				// toward it.
				yield return C.Jon.WalkTo(-23,-48,false);
				//construction crew at door, be confused
				C.Jon.FaceRight();
			}
		}

		// E.Break looks like the framework's end-of-handler marker; most handlers in this file end
		// with it.
		yield return E.Break;
	}

	public IEnumerator UpdateBlocking(){
		yield return E.Break;
	}

	public void Update(){

	}

	public IEnumerator OnLookAtHotspotDeskName(Hotspot hotspot){
		C.Jon.FaceClicked();//turns Jon towards direction if you clicked
		yield return C.Jon.Say("I bought this as a present for D.I. Stent one time",23);

		C.Jon.Face(eFace.Down);//turns Jon the opposite, towards the object itself
		yield return C.Jon.Say("Turns out he didn't want a desk-plaque engraved with my name, so he let me keep it!",24);
	}

	public IEnumerator OnInteractHotspotDeskName(Hotspot hotspot) {
		C.Jon.Face(eFace.Down);
		yield return C.Jon.Say("It's been stuck to the desk since I spilled that megajuice all over the place",25);

		C.Jon.FaceClicked();//faces the direction you clicked from
		yield return C.Jon.Say("Anyway, if I take it no one will know what my name is",26);
	}

	public IEnumerator OnLookAtHotspotWindow(Hotspot hotspot){
		// Shared skyline look text is handled by the game-wide script.
		yield return E.Script.OnLookAtSkyline(hotspot);
		yield return E.Break;
	}

	public IEnumerator OnInteractHotspotWindow(Hotspot hotspot){

		// The order of checks matters. Broken window comes first, then the brick idea, then the
		// note. This lets each puzzle stage override the earlier ones.
		if(m_windowBroken) {
			// Walking through the broken window changes Jon's room to RiftZone. This is the
			// office's real exit.
			yield return C.Jon.WalkToClicked();
			//leap to rift zone, because jon spent too long here already doghunting
			C.Jon.Room = "RiftZone";

		} else if(m_gotBrickIdea){
			yield return C.Jon.WalkToClicked();
			C.Jon.FaceClicked();
			yield return C.Jon.Say("Better find something to smash that window with",37);
			C.Jon.Face(C.RoboDog);
			yield return C.Jon.Say("Something about brick sized",38);


			//loves the brick sized idea
			yield return C.RoboDog.PlayAnimationBlocking("Love");
			yield return C.RoboDog.PlayAnimationBlocking("Love");
		} else if(m_seenNote){
			//if you smash without getting the brick idea first
			//jon tries to open window in a sane way

			SystemQuest.StartCutscene();

			// Set before the first yield, so the hint cutscene plays once even if it is skipped
			// partway.
			m_gotBrickIdea = true;

			yield return C.Jon.WalkToClicked();
			C.Jon.FaceClicked();

			yield return C.Jon.Say("Yeah! Out the window! Good thinking me!",39);

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.Jon.Say("Only... here in the future, windows aren't made to be opened",40);

			yield return C.Jon.Face(eFace.Down);

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.Jon.Say("Bio-wasps and all that",41);

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.Jon.Face(eFace.Up);

			yield return C.Jon.Say("I could just smash it with a big-ass brick",42);

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.RoboDog.Say("Yip-yip! Papa, be careful! Damage to building exterior may prompt a fine of up to 10,000 neo-tuppence",0);

			C.Jon.Face(C.RoboDog);

			yield return SystemQuest.WaitSkip(0.5f);

			//loves the brick sized idea
			yield return C.RoboDog.PlayAnimationBlocking("Love");
			yield return C.RoboDog.PlayAnimationBlocking("Love");

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(eFace.Up);

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(C.RoboDog);

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(eFace.Up);

			yield return C.Jon.Say("Say... how much does your head weigh?",43);
			yield return C.RoboDog.Say("Yip-yip! Exactly 2.7 ki-",1);
			C.Jon.Face(C.RoboDog);
			yield return C.Jon.Say("-in bricks",44);

			yield return SystemQuest.WaitSkip(1.0f);

			yield return C.RoboDog.Say("In... bricks?",2);
			yield return C.RoboDog.Say("Umm... approximately... one?",3);

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(eFace.Up);

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(C.RoboDog);

			yield return SystemQuest.WaitSkip(0.8f);

			C.Jon.Face(eFace.Up);

			SystemQuest.EndCutscene();

		} else {

			// The Steve line only plays once m_windowLook is above 1, and then on about half of
			// clicks because of Random.value.
			if(E.Script.m_windowLook > 1 && Random.value > 0.5f) {
				yield return C.Jon.WalkToClicked();
				C.Jon.FaceClicked();
				yield return C.Jon.Say("Steve!",45);
			} else {
				C.Jon.FaceClicked();
				yield return C.Jon.Say("No reason to open the windows",46);

				yield return C.Jon.Say("Besides, ain't safe...",47);

				yield return C.Jon.Face(eFace.Down);//turn to point at thing


				yield return SystemQuest.WaitSkip(0.5f);

				yield return C.Jon.Say("Bio-wasps and all that",48);
			}
		}

		yield return E.Break;
	}

	public IEnumerator OnInteractHotspotDesk(Hotspot hotspot){
		yield return C.Jon.Say("Ain't been able to get into my desk since I glued the drawers shut",49);
		yield return E.Break;
	}

	public IEnumerator OnLookAtHotspotDesk(Hotspot hotspot){
		yield return C.Jon.Say("My desk's made of synthawood so it's completely fireproof",50);
		yield return C.Jon.Say("Which kinda sucks, 'cause now I can't burn it for the insurance money",51);
		yield return E.Break;
	}

	public IEnumerator OnLookAtHotspotDeskMachine(Hotspot hotspot) {
		yield return C.Jon.FaceClicked();
		yield return C.Display("The Brunner-Holveg device. A critical component for for any self-respecting cyber-detective",6);
		yield return C.Display("By utilizing a high focused sternoff beam it achieves military-grade spectrum accuracy",7);
		yield return SystemQuest.WaitSkip(0.5f);
		yield return C.Jon.Face(eFace.Down);
		yield return C.Jon.Say("It makes breakfast pastries",52);
	}

	public IEnumerator OnInteractHotspotDeskMachine(Hotspot hotspot) {
		yield return C.Jon.FaceClicked();
		yield return C.Jon.Say("I don't have any mission-critical material to input into the Brunner-Holveg device",53);
	}

	public IEnumerator OnLookAtHotspotFilingCabinets(Hotspot hotspot) {
		yield return C.Display("State of the art data retrieval system, aluminum with an wild-oats finish. It's administrative hulk glowered from the corner",8);
	}

	public IEnumerator OnInteractHotspotFilingCabinets(Hotspot hotspot) {
		yield return SystemQuest.Display("I preferred to keep my files scattered over the floor and desk",9);
	}

	public IEnumerator OnInteractHotspotPhone(Hotspot hotspot) {
		yield return C.Jon.FaceClicked();

		// Different line only while the note has been read and the window is still whole.
		if(m_seenNote && !m_windowBroken) {
			yield return C.Jon.Say("No dice! By the time help arrived my lungs would be bleeding out my eye holes!",54);
		} else {
			yield return C.Jon.Say("No reason to call anyone",55);
		}
	}

	public IEnumerator OnLookAtHotspotPhone(Hotspot hotspot) {
		yield return SystemQuest.Display("Cutting edge tech from neo-qubec, allowing inter-locational comms",10);
		yield return SystemQuest.Display("Linear waves translated to electrical impulse by induction coil, transported over t-wire via interchange",11);
	}

	public IEnumerator OnInteractHotspotExit(Hotspot hotspot){
		yield return C.Jon.WalkToClicked();
		yield return C.Jon.Face(eFace.Right);

		// First click starts the note event. Without it the note never appears and m_seenNote can
		// never be set.
		if(!m_exitDoorClicked) {
			SystemQuest.StartCutscene();
			//first time, jon just doesn't walk past and play with the door, letting his sweet insults with note hang in the air
			m_exitDoorClicked = true;

			yield return SystemQuest.WaitSkip(1);
			yield return C.Jon.Say("Hmmm...",56);
			yield return SystemQuest.WaitSkip(1.0f);
			yield return C.Jon.Say("Looks like the door has been mysteriously welded shut",57);
			yield return SystemQuest.WaitSkip(1.0f);

			yield return C.Jon.Face(eFace.Left);
			yield return SystemQuest.WaitSkip(0.5f);
			yield return C.Jon.Face(eFace.Right);
			yield return SystemQuest.WaitSkip(0.5f);
			yield return C.Jon.Face(eFace.Left);
			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.Jon.Say("Why does this keep happening?!",58);

			yield return SystemQuest.WaitSkip(1.0f);

			//show note that has been slid under door
			QuestScript.Prop("Note").Visible = true;
			// The note is hidden on the first visit and only becomes clickable here.
			QuestScript.Prop("Note").Clickable = true;
			SystemAudio.Play("PaperSlide");
			yield return QuestScript.Prop("Note").PlayAnimationBlocking("NoteSlide");

			// After the note drops, the hotspot is renamed to Door and given the pointer cursor.
			QuestScript.Hotspot("Exit").DisplayName = "Door";
			QuestScript.Hotspot("Exit").CursorMouseOverAnim = "Pointer";

			SystemQuest.EndCutscene();

		} else {
			yield return C.Jon.Say("It's still welded shut",59);
			if(!m_windowBroken) {
				yield return C.Jon.Say("Hark! Mayhaps there's another way out perchance?",60);
			} else {
				yield return C.Jon.Say("Lucky I have a perfectly serviceable window to use!",61);
			}
		}
	}

	/// <summary>
	/// Look and use share one handler, so looking at the door also triggers the first-time note
	/// cutscene.
	/// </summary>
	public IEnumerator OnLookAtHotspotExit(Hotspot hotspot){
		//show good look at jon's neato vocabulary interaction
		yield return OnInteractHotspotExit(hotspot);
	}

	/// <summary>
	/// The axe gets its own line; any other item falls back to the plain interact response.
	/// </summary>
	public IEnumerator OnUseInvHotspotExit(Hotspot hotspot, Inventory item){
		if(item == I.Axe) {
			C.Jon.FaceClicked();
			yield return C.Jon.Say("No need to bust the door open, I got this blizz window I can use!",62);
		} else {
			yield return OnInteractHotspotExit(hotspot);
		}
	}

	public IEnumerator OnUseInvHotspotDeskMachine(Hotspot hotspot, Inventory item) {
		C.Jon.Face(eFace.Down);
		yield return C.Jon.Say("That wouldn't make a very good filling for a Danish pastry",63);
	}

	public IEnumerator OnLookAtHotspotRoboDog(Hotspot hotspot) {
		// Checks the inventory before ever-had. An item currently held would also count as
		// ever-had, so swapping the order would make the pocket lines unreachable.
		if(C.Jon.HasInventory(I.RoboDog)) {
			//when in inventory
			C.Jon.FaceClicked();
			yield return C.Jon.Say("I should really throw this junk out",64);
			// RoboDog has no room sprite while he is in the pocket, so he is moved to Jon plus the
			// offset (40, 81) so his speech shows over the inventory art.
			C.RoboDog.Position = C.Jon.Position + ROBODOG_POCKET_TEXT_OFFSET; //text over pocket view
			yield return C.RoboDog.Say("Yip-yip! You mean you'll get me a brand new body Papa?",4);
			yield return C.Jon.Say("I'm more of a cat person",65);
		} else if(C.Jon.GetEverHadInventory(I.RoboDog)) {
			//when not in inventory anymore
			C.Jon.FaceClicked();
			yield return C.Jon.Say("Poor button",66);
		} else {
			//if ever in inventory ie, don't play good mood anim until after he's been picked up once
			yield return RandomRoboDogInteraction(false);
		}
	}

	public IEnumerator OnInteractHotspotRoboDog(Hotspot hotspot) {
		// Once ever picked up, the dog can't be taken again, so this stops a second AddInventory.
		if(C.Jon.GetEverHadInventory(I.RoboDog)) {
			//when not in inventory anymore
			C.Jon.FaceClicked();
			yield return C.Jon.Say("I'll toss this junk out later",67);

			//when you say you want to walk there
		} else if(m_gotBrickIdea) {

			SystemQuest.StartCutscene();

			//walk to our pup
			yield return C.Jon.WalkTo(178,-92,false);
			yield return C.Jon.FaceUp();

			yield return C.Jon.Say("You're coming with me, my brick sized friend!",68);

			yield return SystemQuest.WaitSkip(0.5f);

			// Add the dog to the inventory before clearing his room so he is never in neither
			// place.
			C.Jon.AddInventory(I.RoboDog); //add robodog to Jon's inventory

			//make sure we see what we look like in inventory
			E.Script.HighlightInventory();

			// Room is set to null, which removes him from this room; his lines are then placed by
			// position.
			C.RoboDog.Room = null; //despawn from room

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.RoboDog.Say("Thank-you Papa! I can't wait until I'm fully functional again! Yip-yip!",5);
			// The position is set after the Say call, so this line uses the earlier position and
			// the offset takes effect from the next line.
			C.RoboDog.Position = C.Jon.Position + ROBODOG_POCKET_TEXT_OFFSET; //text over pocket view


			yield return C.Jon.FaceLeft();

			yield return C.Jon.Say("Yeah... sure",69);

			SystemQuest.EndCutscene();

		} else {
			yield return RandomRoboDogInteraction(false);
		}
		yield return E.Break;
	}

	/// <summary>
	/// clickedInventory is false when called from the room hotspot, so Jon walks to the dog; true
	/// means the dog is in the pocket and Jon only faces down. Both callers here pass false.
	/// </summary>
	public IEnumerator RandomRoboDogInteraction(bool clickedInventory) {

		SystemQuest.StartCutscene();

		//position Jon near the fish tank
		if(!clickedInventory){
			yield return C.Jon.WalkTo(130,-73,false);
			C.Jon.Face(eFace.Right);
		} else {
			C.Jon.FaceDown();
		}


		// If RoboDog has ever been in the inventory, his text is placed over the pocket view.
		if(C.Jon.GetEverHadInventory(I.RoboDog)) {
			//vertical adjust lol
			C.RoboDog.Position = C.Jon.Position + ROBODOG_POCKET_TEXT_OFFSET; //text over pocket view
		}

		//lol I basically stole this first bit of code
		if (m_lookedAtRobo == 0) {
			//have jon say its the robodog
			yield return C.Jon.Say("It's Button, the lovable robopup!",70);

			yield return C.RoboDog.Say("Yip-yip! I love you Papa!",6);

			yield return C.RoboDog.PlayAnimationBlocking("Love");

			yield return C.Jon.Say("Chased a cyberdisk right into an oncoming hover-lorry",71);

			yield return C.RoboDog.Say("When you fix me we'll have oh so much fun! Yip-yip!",7);

			yield return C.RoboDog.PlayAnimationBlocking("Love");
			yield return C.RoboDog.PlayAnimationBlocking("Love");

			yield return SystemQuest.WaitSkip(0.5f);

			C.Jon.Face(eFace.Left);

			yield return SystemQuest.WaitSkip(0.5f);

			yield return C.Jon.Say("I keep him around for spare parts",72);
		} else if (m_lookedAtRobo == 1) {
			//second looking at robodog
			yield return C.RoboDog.Say("Yip-yip! Papa! Are you going to repair me now?",8);

			yield return C.RoboDog.PlayAnimationBlocking("Love");
			yield return C.RoboDog.PlayAnimationBlocking("Love");

			yield return C.Jon.Say("Yeah nah, I'm not really feelin' it, y'know?",73);
		} else if (m_lookedAtRobo == 2) {
			//third looking at robodog

			yield return C.RoboDog.Say("If you just kick me towards a wall socket I can self-repair!",9);


			yield return C.RoboDog.PlayAnimationBlocking("Love");

			yield return C.Jon.Say("Yeah but my wall sockets are all kinda in use",74);

			yield return C.RoboDog.Say("Yip-yip! There must be something you could unplug?",10);

			yield return C.Jon.Say("Naaaaahhh",75);


		} else {
			//looking at robodog more times
			switch(m_roboShuffle.Next()) {
				case 0:
					yield return C.RoboDog.Say("That broken waffle iron?", 11);
					yield return C.Jon.Say("How would I make broken waffles?",76);
					break;
				case 1:
					yield return C.RoboDog.Say("Curling iron?", 12);
					yield return C.Jon.Say("You know how my hair gets in humid weather!",77);
					break;
				case 2:
					yield return C.RoboDog.Say("Foot spa?", 13);
					yield return C.Jon.Say("I wash my undies in that",78);
					break;
				case 3:
					yield return C.RoboDog.Say("Rechargeable Spaghetti Tree?", 14);
					yield return C.Jon.Say("The battery's dead, it needs to stay plugged in",79);
					break;
				case 4:
					yield return C.RoboDog.Say("Any one of your seven old phone chargers?", 15);
					yield return C.Jon.Say("One of those old phones might make a comeback",80);
					break;
				case 5:
					yield return C.RoboDog.Say("Snow cone machine?", 16);
					yield return C.Jon.Say("Then what would I do with my 900 litres of snow cone syrup?",81);
					break;
				case 6:
					yield return C.RoboDog.Say("You don't use your taxidermimatic much", 17);
					yield return C.Jon.Say("I haven't found any roadkill that's intact enough yet",82);
					break;
				case 7:
					yield return C.RoboDog.Say("Space-hammock?", 18);
					yield return C.Jon.Say("I need it to future-relax",83);
					break;
				case 8:
					yield return C.RoboDog.Say("One of your Lava lamps?", 19);
					yield return C.Jon.Say("I need them all to keep my funky vibe goin'!",84);
					break;
			}
		}

		// Incremented after the dialogue ends, so the count includes the third fixed line and
		// everything later goes to the shuffle.
		m_lookedAtRobo++; //get another dialogue next time


		SystemQuest.EndCutscene();
	}

	public IEnumerator OnLookAtPropNote(Prop prop) {
		yield return C.Display("A note had been slipped under the now-inoperable door",12);
		yield return E.Break;
	}

	public IEnumerator OnInteractPropNote(Prop prop) {

		SystemQuest.StartCutscene();

		// Set at the start, so skipping the cutscene still opens the window branches and changes
		// the phone line.
		m_seenNote = true;

		yield return C.Display("A note had been slid under the door. Scrawled in dull ink on the back of an invoice for RAM or some other computery thing...",13);

		yield return C.Jon.WalkToClicked();
		yield return C.Jon.FaceClicked();
		// Hide and unclick the prop so the note can be read only once.
		QuestScript.Prop("Note").Visible = false;
		QuestScript.Prop("Note").Clickable = false;
		//Really simple method for displaying notes by disabling click interaction on the prop
		SystemAudio.Play("PaperGet");

		// The reading animations must be put back to Idle/Talk at the end, and that line is also
		// inside this cutscene.
		C.Jon.AnimIdle	= "ReadNoteIdle";
		C.Jon.AnimTalk	= "ReadNoteTalk";

		yield return C.Jon.Say("It's from my secretary, Alice!",85);
		yield return C.Jon.Say("Let's read",86);

		yield return SystemQuest.WaitSkip(0.5f);

		//I don't know how to do the monologue / voice over thing....Let's just say Jon does us a summary :D
		yield return C.Display("Dear Mr Murphy,\nSorry to do this, I know you said you'd be able to pay me soon, but it's been 11 years now and I still haven't-",14);

		yield return C.Jon.Say("Yadda yadda yadda",87);

		yield return C.Display("...very kindly deposit what's owed me, and I'll let you out.\n\nRegards,\nAlice",15);


		yield return SystemQuest.WaitSkip(1f);

		yield return C.Jon.Say("Hmmm...",88);

		yield return SystemQuest.WaitSkip(0.5f);

		yield return C.Display("PS. The room is slowly filling with neurotoxin",16);

		// Music switches to the tense track with a 2-second value, matching the neurotoxin line.
		SystemAudio.PlayMusic("MusicAmbientCriminalLow",2f,0.1f);

		yield return SystemQuest.WaitSkip(1f);

		//put note away I guess
		SystemAudio.Play("PaperGet");
		C.Jon.AnimIdle	= "Idle";
		C.Jon.AnimTalk	= "Talk";

		SystemQuest.EndCutscene();

		yield return E.Break;
	}

	public IEnumerator OnUseInvHotspotWindow(Hotspot hotspot, Inventory item) {
		// Other items, or a second try after the smash, do nothing apart from E.Break.
		if(item == I.RoboDog && !m_windowBroken) {
			//BRICKS GO! however now you cannot play with robodog again, so!
			SystemQuest.StartCutscene();

			//robodog flies out this window after you click him, that's the idea!

			m_windowBroken = true;

			yield return C.Jon.WalkToClicked();
			yield return C.Jon.FaceClicked();

			C.RoboDog.Position = C.Jon.Position + ROBODOG_POCKET_TEXT_OFFSET; //text over pocket view

			//chat
			yield return C.Jon.Say("Hey there Button",89);
			yield return C.RoboDog.Say("Yip-yip!",20);
			yield return C.Jon.Say("Let's play a game!",90);
			yield return C.RoboDog.Say("Oh boy oh boy! Yip-yip!",21);
			yield return C.Jon.Say("Fetch!",91);

			//Destroy window, play audio for it
			SystemAudio.Play("WindowSmash");
			E.Script.PlayAmbientSound("AmbientOfficeOpen");

			//whitescreen
			Color oldColour = SystemQuest.FadeColor;
			SystemQuest.FadeColor = Color.white;
			// Instant white flash, yielded this time, so the window art and inventory change while
			// the screen is white.
			yield return SystemQuest.FadeOut(0f);

			//setup background for broken window
			C.Jon.RemoveInventory(I.RoboDog, 1f);
			QuestScript.Prop("Window").Animation = "WindowBroken";
			// The Up cursor shows the window as an exit; OnInteractHotspotWindow now sends Jon to
			// RiftZone.
			QuestScript.Hotspot("Window").CursorMouseOverAnim = "Up";

			//fade in to gets
			yield return SystemQuest.FadeIn(0.2f);
			// Put back the colour saved before the flash.
			SystemQuest.FadeColor = oldColour;

			yield return C.Display("Shards of glass twinkle in the polluted air as they race Button's head unit to the cyber-street below",17);

			SystemQuest.EndCutscene();
		}
		yield return E.Break;
	}

	public IEnumerator OnLookAtHotspotPotplant(Hotspot hotspot) {
		yield return C.Display("Green plastic sprouting from grey synthi-dirt",18);
	}

	public IEnumerator OnInteractHotspotPotplant(Hotspot hotspot) {
		yield return C.Display("The synthetic plant had no need of human comfort",19);
	}

	public IEnumerator OnLookAtHotspotCyborgHead(Hotspot hotspot) {
		yield return C.Display("An old slackbod head sat on the cabinet, stripped of parts",20);
	}

	public IEnumerator OnInteractHotspotCyborgHead(Hotspot hotspot) {
		yield return C.Display("The empty skull of the slackbod held no more usable parts",21);
	}

	public IEnumerator OnLookAtHotspotScreen(Hotspot hotspot) {
		yield return C.Display("The screen array hummed, pumping out retina frying cathode-rays",22);
	}

	public IEnumerator OnInteractHotspotScreen(Hotspot hotspot) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("No time for memeing the W's now, I got a case to solve!",92);
	}

	public IEnumerator OnLookAtHotspotKeyboard(Hotspot hotspot) {
		yield return C.Display("Standard service keydeck, an array of cherry brown clickity clackers. Sitting there refusing to type out my reports",23);
	}

	public IEnumerator OnInteractHotspotKeyboard(Hotspot hotspot) {
		yield return OnInteractHotspotScreen(hotspot);
	}

	public IEnumerator OnLookAtPropHatRack(Prop prop) {
		yield return C.Display("From the hat rack hung my standard issue service fedora",24);
	}

	public IEnumerator OnInteractPropHatRack(Prop prop) {
		yield return C.Display("I kept the dusty headpiece around to remember m'lady by, but I'd never wear it again",25);
	}

	//prop boxes
	public IEnumerator OnLookAtPropBoxA(Prop prop) {
		yield return C.Display("Boxes of old case files sat moldering on the floor",26);
	}

	public IEnumerator OnInteractPropBoxA(Prop prop) {
		yield return C.Display("I had no use for old case files",27);
	}

	public IEnumerator OnLookAtPropBoxB(Prop prop) {
		yield return OnLookAtPropBoxA(prop);
	}

	public IEnumerator OnInteractPropBoxB(Prop prop) {
		yield return OnInteractPropBoxA(prop);
	}

	public IEnumerator OnLookAtPropCielingFan(Prop prop) {
		yield return C.Display("The fan hung from the ceiling like a stalactite",28);
		yield return SystemQuest.WaitSkip(1);
		yield return C.Display("Or is that... stalagmite?",29);
		yield return SystemQuest.Wait(1);
		yield return C.Display("No, I think it's stalactite",30);
		yield return SystemQuest.Wait(1);
		yield return C.Display("Well it hung from the ceiling like one of those cave things anyway",31);
		yield return SystemQuest.Wait(2);
		yield return C.Display("Ok, Ok, it looks nothing like either a stalactite or a stalagmite, so let's just drop it",32);
	}

	public IEnumerator OnInteractPropCielingFan(Prop prop) {
		yield return C.Display("Years of solder-grease and computer-dust had rendered the fan inoperable",33);
	}

	public IEnumerator OnLookAtPropCyberjack(Prop prop) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("My trusty Cyber-Jack. It's where I boogie-board the meme waves!",93);
	}

	public IEnumerator OnInteractPropCyberjack(Prop prop) {
		// Null is passed; the screen handler never reads the hotspot.
		yield return OnInteractHotspotScreen(null);
	}

	public IEnumerator OnLookAtHotspotGlobe(Hotspot hotspot) {
		yield return C.Display("A cheap rendition of pre-techno-cataclysm earth",34);
	}

	public IEnumerator OnInteractHotspotGlobe(Hotspot hotspot) {
		yield return C.Display("Casually I leaned upon the globe, fell over as it spun beneath my hand, and quickly stood up again",35);
	}

	public IEnumerator OnLookAtHotspotTypewriter(Hotspot hotspot) {
		yield return C.Display("The latest from Sanai-industries. Allows you to input text straight onto hard-copy, eliminating the need for shaking the printer's toner cartridge when it's nearly empty",36);
	}

	public IEnumerator OnInteractHotspotTypewriter(Hotspot hotspot) {
		yield return C.Display("The ribbon was dry",37);
	}

	public IEnumerator OnLookAtHotspotPictures(Hotspot hotspot) {
		yield return C.Display("The first dollar I ever made. I remembered the case well.  I was in the third grade, Mister Boisey the janitor had lost his teeth. I found them for him in the gym being used as a hockey puck",38);
		yield return C.Display("He offered to give me a dollar as a reward. It was at that moment when I knew I had discovered my calling",39);

		yield return C.Display("(Hotspot interaction stolen from THE POSTMAN ONLY DIES ONCE by Dave Gilbert)",40);
		yield return E.Break;
	}

	public IEnumerator OnInteractHotspotPictures(Hotspot hotspot) {
		yield return C.Display("I never moved the wall hangings",41);
		C.Jon.FaceDown();
		yield return C.Jon.Say("They hide the mac 'n cheese stains LOL",94);
	}

	public IEnumerator OnInteractHotspotFolder(Hotspot hotspot) {
		// Null is passed; OnInteractPropBoxA never reads the prop.
		yield return OnInteractPropBoxA(null);
	}

	public IEnumerator OnLookAtHotspotFolder(Hotspot hotspot) {
		yield return C.Display("A recent case file sat upon the desk",42);
	}

	public IEnumerator OnLookAtHotspotCornerMachine(Hotspot hotspot) {
		//Line is removed when you break the corner computer thing
		if(!E.Script.m_smashedGenerator) {
			yield return C.Display("The Erzats-Apparatus towered in the corner, housing the semi-organic A.I tasked with controlling the core functions of its operational area", 43);
			C.Jon.FaceClicked();
			yield return C.Jon.Say("I call him Winston", 95);
			C.Jon.FaceDown();
			yield return C.Jon.Say("He's turns the lights off for me when I leave the room", 96);
		} else {
			yield return C.Jon.Say("What a mess. Poor Winston", 97);
		}
	}

	public IEnumerator OnInteractHotspotCornerMachine(Hotspot hotspot) {
		//Only havuuu dem conversation if you're not in the room too
		//jeez this is just major hack central "I can't do seperate sers of animations!" lol
		if(!C.Drone.Visible && !E.Script.m_smashedGenerator) {
			C.Jon.FaceClicked();
			yield return C.Jon.Say("Yo, Winston! I'm going out, want something?",98);
			yield return SystemQuest.WaitSkip(2.0f);
			C.Jon.FaceDown();
			yield return C.Jon.Say("He's still mad at me for using him as a clothes horse",99);
			C.Jon.FaceClicked();
			yield return C.Jon.Say("I'll get you a Calippo",100);
		} else if(!E.Script.m_droneInside) {
			if(!E.Script.m_smashedGenerator) {
				C.Jon.FaceClicked();
				yield return C.Jon.Say("Hey, Winston Baby, feel like telling that maintenance drone to get in here?",101);
				C.Jon.Face(C.Drone);
				yield return SystemQuest.WaitSkip(2.0f);
				C.Jon.FaceClicked();

				if(!m_clickedWinstonWhileDroneOutside) {
					yield return C.Jon.Say("Are you sulking again?",102);

					yield return SystemQuest.WaitSkip(1f);

					//these are pretty inconsequential lines lol, but hey, every bit helps!
					yield return C.Jon.Say("Sure, you're a sentient A.I with nothing to do but turn the lights on and off in one room... but it could be worse!",103);

					yield return SystemQuest.WaitSkip(1f);

					yield return C.Jon.Say("The um... globe could blow... I guess...",104);//Globe is filled with neurotoxins!

					m_clickedWinstonWhileDroneOutside = true;
				} else {
					yield return C.Jon.Say("Guess that's a no",105);
				}
			} else {
				yield return OnLookAtHotspotCornerMachine(hotspot);
			}
		} else {
			yield return OnLookAtHotspotCornerMachine(hotspot);
		}
	}

	public IEnumerator OnUseInvHotspotCornerMachine(Hotspot hotspot, Inventory item) {
		//winston sits there like an A.I trying to destroy A.I
		if(item == I.Axe) {
			C.Jon.FaceDown();
			yield return C.Jon.Say("Is it murder if it's only a semi-organic AI?", 106);
			C.Jon.FaceClicked();
			yield return C.Jon.Say("LOL, Only one way to find out!",107);

			// The camera override keeps the camera framed on the machine during the swing; it is
			// reset at the end with a 1-second value.
			E.Camera.SetPositionOverride(300f, 0f);

			yield return C.Jon.WalkTo(143, -87, false);

			C.Jon.FaceRight();
			// This runs when the AxeWinston animation reaches its Hit trigger, not at this point.
			// The smashed prop and the flag therefore change at the moment of impact.
			C.Jon.SetTempAnimationTrigger(	"Hit",delegate {
				//on impact
				E.Camera.Shake(4);

				QuestScript.Prop("CornerMachineSmashed").Visible = true;
				E.Script.m_smashedGenerator = true;

				//take the awesome sparks that shower over winston and shoot em all over!
				Vector2 pos = C.Jon.Instance.GetComponent<CharacterComponent>().GetSprite().transform.position;

				// Sparks are spawned once at Jon's sprite position and are not destroyed here.
				Object.Instantiate(SystemQuest.GetSpawnablePrefab("EffectAxeSparks"), pos, Quaternion.identity);//no need to destroy, as we play only once
			});

			// The Reposition trigger is set up with its own delegate before the animation starts.
			C.Jon.SetTempAnimationTrigger(
				"Reposition", delegate {
					// Vector2.left is (-1, 0), so subtracting it times 41 moves Jon 41 units
					// right, lining his position up with where the animation leaves him.
					C.Jon.Position -= Vector2.left * 41;
				}
			);

			C.Jon.FaceUp();

			yield return C.Jon.PlayAnimationBlocking("AxeWinston");

			yield return SystemQuest.WaitSkip(0.5f);

			C.Jon.FaceRight();
			yield return C.Jon.Say("Huh. Didn't <i>feel</i> like murder...", 108);


			E.Camera.ResetPositionOverride(1f);

			// Highlight the inventory after the axe is used.
			E.Script.HighlightInventory();
		} else {
			// Any item other than the axe uses the shared unhandled-item response.
			yield return E.Script.UnhandledUseInv(hotspot, item);
		}
	}

	public IEnumerator OnInteractPropToolbox(Prop prop) {
		if(!m_usedToolbox) {
			// Set before the waits so a double click can't give two spanners.
			m_usedToolbox = true;
			yield return C.Jon.WalkToClicked();
			yield return C.Jon.FaceClicked();
			yield return SystemQuest.Wait(0.5f);
			C.Jon.AddInventory(I.Spanner);
			E.Script.HighlightInventory();
			yield return C.Display("Rummaging through the toolbox I took the only tool usable by human hands, a hefty power-wrench", 44);
		} else {
			yield return OnLookAtPropToolbox(prop);
			if(m_hackAlwaysFalse) {
				yield return C.Display("The remaining tools were useless", 45);
			}
		}
	}

	public IEnumerator OnLookAtPropToolbox(Prop prop) {
		C.Jon.FaceClicked();
		yield return C.Display("The drone's toolbox lay forgotten on the floor", 46);
	}

	public IEnumerator OnLookAtPropDroneSmashed(Prop prop) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("Jerk broke my axe!",109);
	}

	public IEnumerator OnInteractPropDroneSmashed(Prop prop) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("Maybe I'll roll him out the window later",110);
	}

	public IEnumerator OnLookAtPropSign(Prop prop) {
		yield return SystemQuest.HandleLookAt(I.Sign);
	}

	public IEnumerator OnInteractPropSign(Prop prop) {
		yield return C.Jon.WalkToClicked();
		yield return C.Jon.FaceClicked();
		yield return SystemQuest.Wait(0.5f);
		C.Jon.AddInventory(I.Sign);
		E.Script.HighlightInventory();
		// Hide the sign and make it unclickable once it has been taken.
		QuestScript.Prop("Sign").Visible = false;
		QuestScript.Prop("Sign").Clickable = false;

		yield return C.Display("The caution sign was totally baller, with its sweet flashing lights and stuff, so I took it with me", 47);
	}

	public IEnumerator OnLookAtHotspotDrawers(Hotspot hotspot) {
		C.Jon.FaceClicked();
		yield return C.Display("Old furniture, left by previous occupants", 48);
	}

	public IEnumerator OnInteractHotspotDrawers(Hotspot hotspot) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("The drawers are just painted on dood",111);
	}

	public IEnumerator OnLookAtHotspotCouch(Hotspot hotspot) {
		C.Jon.FaceClicked();
		yield return C.Jon.Say("My bed most nights, since Kaoru kicked me out LOL",112);
	}

	public IEnumerator OnInteractHotspotCouch(Hotspot hotspot) {
		yield return C.Jon.WalkToClicked();
		C.Jon.FaceClicked();
		yield return C.Display("I ran my hand down the back of the couch", 49);
		yield return SystemQuest.WaitSkip(0.5f);
		//book mark pages when you find shit. Ezpz yo
		if(SystemQuest.FirstOccurance("couchhand")) {
			yield return C.Display("An old Jolly rancher.  Exterior thick with grit and old bits of hair", 50);
			yield return C.Display("Devouring the candy I returned to the task at hand", 51);
		} else {
			yield return C.Display("Nothing", 52);
		}

	}

	public IEnumerator OnUseInvHotspotScreen(Hotspot hotspot, Inventory item) {
		// Only the axe gets lines here; other items just reach E.Break.
		if(item == I.Axe) {
			C.Jon.FaceClicked();
			yield return C.Jon.Say("If I smashed that the drone could probably tell it needed fixing...", 113);

			yield return C.Jon.Say("But then where would I get all my dank memes?", 114);

			C.Jon.FaceRight();
			yield return C.Jon.Say("Mayhaps there's something else to axe up!", 115);
		}

		yield return E.Break;
	}
}
