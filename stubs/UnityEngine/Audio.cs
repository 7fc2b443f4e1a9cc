// Stand-in for the Unity engine (UnityEngine): audio. A clip that starts prints `audio: NAME`, unless
// AudioListener.volume is 0 (a silent device). Nothing is played.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Started(clip); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Started(oneShot); }

		static void Started(AudioClip started)
		{
			if (started != null && AudioListener.volume > 0) Console.WriteLine("audio: " + started.name);
		}
	}
}
