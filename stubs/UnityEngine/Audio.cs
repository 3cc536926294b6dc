// Stand-in for the Unity engine: audio without sound. Sources and the mixer print what they are asked.

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1;
		/// <summary>
		/// Here isPlaying stays true after Play until Stop is called; in Unity it turns false once
		/// the clip finishes.
		/// </summary>
		public bool isPlaying { get; private set; }

		string label
		{
			get
			{
				AudioSource[] sources = GetComponents<AudioSource>();
				return sources.Length > 1 ? name + "#" + (System.Array.IndexOf(sources, this) + 1) : name;
			}
		}

		public void Play()
		{
			if (!enabled)
				return;
			isPlaying = true;
			Engine.Print("Sound: " + label + " plays");
		}

		public void PlayDelayed(float delay)
		{
			if (!enabled)
				return;
			isPlaying = true;
			Engine.Print("Sound: " + label + " plays in " + delay.ToString("0.##") + " s at pitch " + pitch.ToString("0.##"));
		}

		public void Stop()
		{
			if (isPlaying)
				Engine.Print("Sound: " + label + " stops");
			isPlaying = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public AudioMixer(string name) { this.name = name; }

		public bool SetFloat(string name, float value)
		{
			Engine.Print("Mixer: " + this.name + "." + name + " = " + value);
			return true;
		}
	}
}
