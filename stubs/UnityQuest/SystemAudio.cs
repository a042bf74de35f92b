// Replacement for the UnityQuest framework's audio system, written from its callers in src/.
// No sound is played: each call is written to the log, as the stand-in for the speakers.
using UnityEngine;

public class SystemAudio : Singleton<SystemAudio>
{
	string m_music;

	public static AudioSource Play(string name, Transform emitter = null)
	{
		Debug.Log("[sound " + name + "]");
		return new AudioSource { clip = new AudioClip { name = name } };
	}

	public static void Stop(AudioSource source, float overTime = 0f)
	{
		Debug.Log("[stop " + source.clip.name + "]");
		Destroy(source);
	}

	public static void PlayMusic(string name, float fadeOutTime = 0f, float fadeInTime = 0f)
	{
		Get.m_music = name;
		Debug.Log("[music " + name + "]");
	}

	public static void StopMusic(float fadeOutTime = 0f)
	{
		if (Get.m_music != null)
		{
			Debug.Log("[stop " + Get.m_music + "]");
			Get.m_music = null;
		}
	}
}
