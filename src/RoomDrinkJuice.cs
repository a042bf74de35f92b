/*
 * Plays the closing sequence as four timed scenes, each built from layered props named Back, Mid,
 * Front and Frame. OnEnterRoom hides the interface and fades to black. For each scene,
 * OnEnterRoomAfterFade sets the layers with SetAnims and starts a coroutine that slides them with
 * LerpScene. It then fades in, waits and fades out, swapping caption hotspots in between. The
 * slide coroutines run on the room instance alongside this sequence and share SCENETIME as their
 * length. After the last scene the TheEnd animation plays, then the editor returns to TitlePC and
 * a built game quits.
 */
using System.Collections;
using UnityQuest;

public class RoomDrinkJuice : RoomScript
{
	
    /// <summary>
    /// Starting offsets of each scene's layers. Each slides to zero during its scene, except scene
    /// 1's Back, which ends at SCENE1BACKPOSEND.
    /// </summary>
    private static readonly UnityEngine.Vector2 SCENE1BACKPOS = new UnityEngine.Vector2(0f, -10f);
    private static readonly UnityEngine.Vector2 SCENE1BACKPOSEND = new UnityEngine.Vector2(0f, 90f);
    private static readonly UnityEngine.Vector2 SCENE1FRONTPOS = new UnityEngine.Vector2(0f, -200f);
    private static readonly UnityEngine.Vector2 SCENE2BACKPOS = new UnityEngine.Vector2(-20f, 0f);
    private static readonly UnityEngine.Vector2 SCENE2FRONTPOS = new UnityEngine.Vector2(20f, 0f);
    private static readonly UnityEngine.Vector2 SCENE3BACKPOS = new UnityEngine.Vector2(5f, 0f);
    private static readonly UnityEngine.Vector2 SCENE3MIDPOS = new UnityEngine.Vector2(20f, 0f);
    private static readonly UnityEngine.Vector2 SCENE3FRONTPOS = new UnityEngine.Vector2(-20f, 0f);
    private static readonly UnityEngine.Vector2 SCENE4BACKPOS = new UnityEngine.Vector2(20f, 0f);
    /// <summary>
    /// Length in seconds of each scene and of each slide coroutine.
    /// </summary>
    private static readonly float SCENETIME = 6.85f;

	public void OnEnterRoom()
	{
		E.Script.StopAmbientSound(0.4f);
		SetAnims("Scene1Back", null, "Scene1Front", "Scene1Frame", SCENE1BACKPOS, UnityEngine.Vector2.zero, SCENE1FRONTPOS);
        Prop("TheEnd").Visible = false;
		SystemQuest.GetGui("Toolbar").Visible = false;
		SystemQuest.GetGui("Inventory").Visible = false;
		E.Cursor.Visible = false;
        // An instant fade-out leaves the screen black, so the first scene appears through the
        // fade-in in OnEnterRoomAfterFade.
        SystemQuest.FadeOut(0f, true);
        Hotspot("Text1").Instance.gameObject.SetActive(true);
        SystemAudio.PlayMusic("MusicVangelisCriminal", 0f);
	}

	public IEnumerator OnEnterRoomAfterFade()
	{
        R.Current.GetInstance().StartCoroutine(CoroutineLerpScene1());
        yield return SystemQuest.FadeIn(0.2f, true);
        // Fade-in, this wait and fade-out add up to 0.2 + 6.45 + 0.2 = 6.85 seconds, so each scene
        // lasts SCENETIME, in step with its slide coroutine.
        yield return SystemQuest.Wait(SCENETIME - 0.4f);
		yield return SystemQuest.FadeOut(0.2f, true);
        // Captions are swapped while the screen is black, so the change is not seen.
        Hotspot("Text1").Instance.gameObject.SetActive(false);
        Hotspot("Text2").Instance.gameObject.SetActive(true);
        
		SetAnims("Scene2Back", null, "Scene2Front", "Scene2Frame", SCENE2BACKPOS, UnityEngine.Vector2.zero, SCENE2FRONTPOS);
        R.Current.GetInstance().StartCoroutine(CoroutineLerpScene2());
		yield return SystemQuest.FadeIn(0.2f, true);
        yield return SystemQuest.Wait(SCENETIME - 0.4f);
		yield return SystemQuest.FadeOut(0.2f, true);
        Hotspot("Text2").Instance.gameObject.SetActive(false);
        Hotspot("Text3").Instance.gameObject.SetActive(true);
		SetAnims("Scene3Back", "Scene3Mid", "Scene3Front", "Scene3Frame", SCENE3BACKPOS, SCENE3MIDPOS, SCENE3FRONTPOS);
        R.Current.GetInstance().StartCoroutine(CoroutineLerpScene3());
		yield return SystemQuest.FadeIn(0.2f, true);
        yield return SystemQuest.Wait(SCENETIME - 0.4f);
		yield return SystemQuest.FadeOut(0.2f, true);
        Hotspot("Text3").Instance.gameObject.SetActive(false);
		// Scene 4 has no Mid or Front layer; the null names hide them, and the zero positions are
		// ignored.
		SetAnims("Scene4Back", null, null, "Scene4Frame", SCENE4BACKPOS, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero);
        R.Current.GetInstance().StartCoroutine(CoroutineLerpScene4());
		yield return SystemQuest.FadeIn(0.2f, true);
        // 6.85 / 3 - 0.2 ≈ 2.08 seconds, so TheEnd starts about 2.28 seconds into the last scene,
        // counting the fade-in.
        yield return SystemQuest.Wait(SCENETIME / 3f - 0.2f);
		Prop("TheEnd").Visible = true;
		yield return Prop("TheEnd").PlayAnimationBlocking("Scene4TheEnd");
		// In the editor the game goes back to the TitlePC room, since Application.Quit has no
		// effect there.
		if(UnityEngine.Application.isEditor)
		{
			C.Jon.Room = "TitlePC";
		}
		else
		{
			UnityEngine.Application.Quit();
		}
	}

    /// <summary>
    /// Scene 1 moves Back from (0, -10) up to (0, 90) while Front rises from (0, -200) to zero,
    /// updating once per frame until the timer runs out.
    /// </summary>
    private IEnumerator CoroutineLerpScene1()
    {
        float timer = SCENETIME;
        while (timer > 0f)
        {
            LerpScene("Back", timer, SCENE1BACKPOS, SCENE1BACKPOSEND);
            LerpScene("Front", timer, SCENE1FRONTPOS, UnityEngine.Vector2.zero);
            timer -= UnityEngine.Time.deltaTime;
            yield return new UnityEngine.WaitForEndOfFrame();
        }
    }

    private IEnumerator CoroutineLerpScene2()
    {
        float timer = SCENETIME;
        while (timer > 0f)
        {
            LerpScene("Back", timer, SCENE2BACKPOS, UnityEngine.Vector2.zero);
            LerpScene("Front", timer, SCENE2FRONTPOS, UnityEngine.Vector2.zero);
            timer -= UnityEngine.Time.deltaTime;
            yield return new UnityEngine.WaitForEndOfFrame();
        }
    }

    private IEnumerator CoroutineLerpScene3()
    {
        float timer = SCENETIME;
        while (timer > 0f)
        {
            LerpScene("Back", timer, SCENE3BACKPOS, UnityEngine.Vector2.zero);
            LerpScene("Mid", timer, SCENE3MIDPOS, UnityEngine.Vector2.zero);
            LerpScene("Front", timer, SCENE3FRONTPOS, UnityEngine.Vector2.zero);
            timer -= UnityEngine.Time.deltaTime;
            yield return new UnityEngine.WaitForEndOfFrame();
        }
    }

    private IEnumerator CoroutineLerpScene4()
    {
        float timer = SCENETIME;
        while (timer > 0f)
        {
            LerpScene("Back", timer, SCENE4BACKPOS, UnityEngine.Vector2.zero);
            timer -= UnityEngine.Time.deltaTime;
            yield return new UnityEngine.WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The timer counts down, so timer / SCENETIME runs from 1 toward 0 and the prop moves from
    /// startPos toward endPos. For example, scene 1's Back at timer 3.425 gives 0.5 and sits at (0,
    /// 40).
    /// </summary>
    private void LerpScene(string propName, float timer, UnityEngine.Vector2 startPos, UnityEngine.Vector2 endPos)
    {
        Prop(propName).Position = UnityEngine.Vector2.Lerp(endPos, startPos, timer / SCENETIME);
    }

	/// <summary>
	/// A null or empty name hides that layer and leaves its animation and position unchanged; Frame
	/// gets an animation but never a position.
	/// </summary>
	private void SetAnims(string back, string mid, string front, string frame, UnityEngine.Vector2 backPos, UnityEngine.Vector2 midPos, UnityEngine.Vector2 frontPos)
	{
		Prop prop = Prop("Back");
		prop.Visible = !string.IsNullOrEmpty(back);
		if(prop.Visible)
		{
			prop.Animation = back;
			prop.Position = backPos;
		}
		prop = Prop("Mid");
		prop.Visible = !string.IsNullOrEmpty(mid);
		if(prop.Visible)
		{
			prop.Animation = mid;
			prop.Position = midPos;
		}
		prop = Prop("Front");
		prop.Visible = !string.IsNullOrEmpty(front);
		if(prop.Visible)
		{
			prop.Animation = front;
			prop.Position = frontPos;
		}
		prop = Prop("Frame");
		prop.Visible = !string.IsNullOrEmpty(frame);
		if(prop.Visible)
		{
			prop.Animation = frame;
		}
	}

}
