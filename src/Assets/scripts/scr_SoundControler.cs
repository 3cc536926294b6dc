using UnityEngine;
using UnityEngine.Audio;

/**
 * Filters the music through the exposed parameters of the mixer while the pause table is shown.
 */
public class scr_SoundControler : MonoBehaviour
{
	public AudioMixer mixer;

	public void setLowPass(int frequency)
	{
		// The name must match a parameter exposed on the mixer. Otherwise SetFloat returns false
		// and nothing changes.
		mixer.SetFloat("lowPass", frequency);
	}

	public void setHighPass(int frequency)
	{
		mixer.SetFloat("highPass", frequency);
	}

	public void setMusicVolume(int volume)
	{
		mixer.SetFloat("musicVolume", volume);
	}
}
