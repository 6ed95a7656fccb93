// Stand-in for UnityEngine's AudioClip and AudioSource: no sound here; a source "plays" for its clip's length in simulated time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds of sound; a blank clip (no audio data here) has none.
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float startTime, pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		static float Now => Time.unscaledTime;

		// Playing from Play until Stop, or until the clip has run out when not looping.
		public bool isPlaying
		{
			get
			{
				if (!playing || paused || clip == null) return false;
				if (loop) return true;
				float p = System.Math.Abs(pitch);
				if (p > 0f && Now - startTime >= clip.length / p) playing = false;
				return playing;
			}
		}

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { playing = clip != null; paused = false; startTime = Now + delay; }
		public void Stop() { playing = paused = false; }
		public void Pause() { if (isPlaying) { paused = true; pausedAt = Now; } }
		public void UnPause() { if (paused) { paused = false; startTime += Now - pausedAt; } }
	}
}
