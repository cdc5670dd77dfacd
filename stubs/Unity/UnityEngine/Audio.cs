// Stand-in for UnityEngine (Unity engine): AudioClip and AudioSource. Nothing is heard: a source
// keeps its settings and plays for its clip's length (divided by its pitch) in real time, which
// timeScale does not slow, as Unity's audio clock does.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A blank clip lasts one second.
		float seconds = 1;
		int sampleRate = 44100;
		int channelCount = 1;

		AudioClip()
		{
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (channels <= 0)
				throw new ArgumentException("Number of channels must be positive.");
			if (frequency <= 0)
				throw new ArgumentException("Frequency must be positive.");
			if (lengthSamples < 0)
				throw new ArgumentException("Length must not be negative.");
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.sampleRate = frequency;
			clip.channelCount = channels;
			clip.seconds = (float)lengthSamples / frequency;
			return clip;
		}

		// Length in seconds. Settable here (not in Unity) so a blank clip can stand for a real one.
		public float length
		{
			get { return seconds; }
			set { seconds = Math.Max(0, value); }
		}

		public int frequency
		{
			get { return sampleRate; }
		}

		public int channels
		{
			get { return channelCount; }
		}

		public int samples
		{
			get { return (int)Math.Round(seconds * sampleRate); }
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip playing;
		float level = 1;
		float speed = 1;
		bool looping;
		bool muted;
		bool ignoresListenerVolume;
		bool ignoresListenerPause;
		// Playback: started is whether Play was called and not stopped; startClock is the audio clock
		// when the clip was at startPosition; while paused, position stays pausedPosition.
		bool started;
		bool paused;
		double startClock;
		float startPosition;
		float pausedPosition;
		// One shots play on top until this audio-clock time.
		double oneShotsUntil = double.MinValue;

		// The audio clock: real seconds, not scaled by Time.timeScale.
		static double Clock
		{
			get { return Time.unscaledTime; }
		}

		public AudioClip clip
		{
			get { return playing; }
			set
			{
				if (value == playing)
					return;
				playing = value;
				started = false;
				paused = false;
			}
		}

		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp01(value); }
		}

		// Playback speed: a clip at pitch 2 is over in half its length.
		public float pitch
		{
			get { return speed; }
			set
			{
				float newPitch = Mathf.Clamp(value, -3, 3);
				if (started && !paused)
				{
					startPosition = RawPosition();
					startClock = Clock;
				}
				speed = newPitch;
			}
		}

		public bool loop
		{
			get { return looping; }
			set
			{
				if (started && !paused)
				{
					startPosition = CurrentPosition();
					startClock = Clock;
				}
				looping = value;
			}
		}

		public bool mute
		{
			get { return muted; }
			set { muted = value; }
		}

		public bool ignoreListenerVolume
		{
			get { return ignoresListenerVolume; }
			set { ignoresListenerVolume = value; }
		}

		public bool ignoreListenerPause
		{
			get { return ignoresListenerPause; }
			set { ignoresListenerPause = value; }
		}

		// Clip position (seconds) as if it ran on forever.
		float RawPosition()
		{
			if (paused)
				return pausedPosition;
			return startPosition + (float)(Clock - startClock) * speed;
		}

		// Clip position within the clip (wrapping when looping).
		float CurrentPosition()
		{
			float p = RawPosition();
			float len = playing == null ? 0 : playing.length;
			if (len <= 0)
				return 0;
			if (looping)
				return Mathf.Repeat(p, len);
			return Mathf.Clamp(p, 0, len);
		}

		bool ClipRunning()
		{
			if (!started || paused || playing == null)
				return false;
			if (looping)
				return true;
			float p = RawPosition();
			return speed >= 0 ? p < playing.length : p > 0;
		}

		// True while a clip or a one shot plays (a disabled source or inactive object plays nothing).
		public bool isPlaying
		{
			get
			{
				if (!isActiveAndEnabled)
					return false;
				return ClipRunning() || (!paused && Clock < oneShotsUntil);
			}
		}

		// Where the clip is, in seconds.
		public float time
		{
			get { return started ? CurrentPosition() : 0; }
			set
			{
				float len = playing == null ? 0 : playing.length;
				float p = Mathf.Clamp(value, 0, len);
				if (paused)
					pausedPosition = p;
				else
				{
					startPosition = p;
					startClock = Clock;
				}
			}
		}

		bool CanPlay()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}

		public void Play()
		{
			PlayDelayed(0);
		}

		// Resumes a paused clip; otherwise plays the clip from its start after delay seconds.
		public void PlayDelayed(float delay)
		{
			if (!CanPlay() || playing == null)
				return;
			if (paused && delay <= 0)
			{
				UnPause();
				return;
			}
			started = true;
			paused = false;
			startClock = Clock + Math.Max(0, delay);
			startPosition = speed >= 0 ? 0 : playing.length;
		}

		public void Stop()
		{
			started = false;
			paused = false;
			oneShotsUntil = double.MinValue;
		}

		public void Pause()
		{
			if (!started || paused)
				return;
			pausedPosition = RawPosition();
			paused = true;
		}

		public void UnPause()
		{
			if (!paused)
				return;
			paused = false;
			startPosition = pausedPosition;
			startClock = Clock;
		}

		// Plays clip once on top of whatever plays, leaving the source's own clip alone.
		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
				return;
			}
			if (!CanPlay())
				return;
			float duration = speed == 0 ? float.PositiveInfinity : clip.length / Math.Abs(speed);
			oneShotsUntil = Math.Max(oneShotsUntil, Clock + duration);
		}

		// Plays clip at a point in the world from a new object "One shot audio", which is destroyed
		// once the clip is over.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null)
			{
				Debug.LogWarning("PlayClipAtPoint was called with a null AudioClip.");
				return;
			}
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
			source.clip = clip;
			source.volume = volume;
			source.Play();
			// The object lives in game time: the clip's length scaled as Time.timeScale scales it.
			Object.Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
		}
	}
}
