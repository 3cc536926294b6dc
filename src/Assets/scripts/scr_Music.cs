using UnityEngine;

/**
 * Music of the worlds: one AudioSource a track, in the order of the enum.
 * Nothing plays while the music setting is off.
 */
public class scr_Music : MonoBehaviour
{
	public enum Music
	{
		MUSICONE,
		MUSICTWO,
		MUSICTHREE,
		MUSICFOUR,
		MUSICFIVE
	}

	public void playMusic(Music music)
	{
		AudioSource[] tracks = GetComponents<AudioSource>();
		for (int i = 0; i < tracks.Length; i++)
		{
			// The index in the component list must match the enum. The setting defaults to on (1),
			// and any other value stops every track.
			if (i == (int)music && PlayerPrefs.GetInt("musicSetting", 1) == 1)
			{
				if (!tracks[i].isPlaying)
				{
					tracks[i].Play();
				}
			}
			else if (tracks[i].isPlaying)
			{
				tracks[i].Stop();
			}
		}
	}
}
