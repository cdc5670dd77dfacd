// Stand-in for UnityEngine (Unity engine): ParticleSystem. Nothing is drawn: the system counts the
// particles it emits (by Emit and, while playing, at its emission rate) and lets each live for its
// start lifetime in game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;
		bool paused;
		bool emitting = true;
		float rate = 10;
		float lifetime = 5;
		float size = 1;
		float speed = 5;
		Color tint = Color.white;
		bool looping = true;
		float cycle = 5;
		int capacity = 1000;
		float simulationSpeed = 1;

		// Simulation, brought up to date on every use: localTime is the system's own clock (game
		// time, stopped while paused); playTime is the time since Play; each batch of particles
		// dies at deaths[i]. The arrays are replaced, never changed, so copies made by Instantiate
		// never share a change.
		float lastGameTime;
		float localTime;
		float playTime;
		float pendingEmission;
		float[] deaths = new float[0];
		int[] counts = new int[0];
		int emitted;

		public ParticleSystem()
		{
			lastGameTime = Time.time;
		}

		// Host side (not Unity): how many particles the system has emitted since it was made.
		public int emittedCount
		{
			get
			{
				Simulate();
				return emitted;
			}
		}

		void Simulate()
		{
			float now = Time.time;
			float dt = now - lastGameTime;
			lastGameTime = now;
			if (dt <= 0 || paused)
				return;
			dt *= simulationSpeed;
			if (playing)
			{
				float emitFor = dt;
				if (!looping)
					emitFor = Math.Max(0, Math.Min(dt, cycle - playTime));
				playTime += dt;
				if (emitting && rate > 0 && emitFor > 0)
				{
					pendingEmission += rate * emitFor;
					// (a hair over, so that float sums such as 60 x 1/60 make the whole particle)
					int n = (int)(pendingEmission + 0.01f);
					pendingEmission = Math.Max(0, pendingEmission - n);
					if (n > 0)
						AddBatch(n, localTime + dt);
				}
			}
			localTime += dt;
			RemoveDead();
			if (playing && !looping && playTime >= cycle && Alive() == 0)
				playing = false;
		}

		void AddBatch(int n, float bornAt)
		{
			int room = capacity - Alive();
			if (room <= 0)
				return;
			n = Math.Min(n, room);
			float[] newDeaths = new float[deaths.Length + 1];
			int[] newCounts = new int[counts.Length + 1];
			Array.Copy(deaths, newDeaths, deaths.Length);
			Array.Copy(counts, newCounts, counts.Length);
			newDeaths[deaths.Length] = bornAt + lifetime;
			newCounts[counts.Length] = n;
			deaths = newDeaths;
			counts = newCounts;
			emitted += n;
		}

		void RemoveDead()
		{
			int live = 0;
			for (int i = 0; i < deaths.Length; i++)
				if (deaths[i] > localTime)
					live++;
			if (live == deaths.Length)
				return;
			float[] newDeaths = new float[live];
			int[] newCounts = new int[live];
			int j = 0;
			for (int i = 0; i < deaths.Length; i++)
				if (deaths[i] > localTime)
				{
					newDeaths[j] = deaths[i];
					newCounts[j] = counts[i];
					j++;
				}
			deaths = newDeaths;
			counts = newCounts;
		}

		int Alive()
		{
			int n = 0;
			foreach (int c in counts)
				n += c;
			return n;
		}

		// Emits count particles now, whether or not the system plays.
		public void Emit(int count)
		{
			Simulate();
			if (count > 0)
				AddBatch(count, localTime);
		}

		public int particleCount
		{
			get
			{
				Simulate();
				return Alive();
			}
		}

		public bool isPlaying
		{
			get
			{
				Simulate();
				return playing && !paused;
			}
		}

		public bool isPaused
		{
			get { return paused; }
		}

		public bool isStopped
		{
			get
			{
				Simulate();
				return !playing && !paused && Alive() == 0;
			}
		}

		public bool IsAlive()
		{
			return IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			bool alive = false;
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.Simulate();
				alive |= (p.playing && !p.paused) || p.Alive() > 0;
			}
			return alive;
		}

		// Seconds since Play (within the cycle when looping).
		public float time
		{
			get
			{
				Simulate();
				return looping && cycle > 0 ? Mathf.Repeat(playTime, cycle) : Math.Min(playTime, cycle);
			}
		}

		public bool enableEmission
		{
			get { return emitting; }
			set
			{
				Simulate();
				emitting = value;
			}
		}

		// Particles per second while playing.
		public float emissionRate
		{
			get { return rate; }
			set
			{
				Simulate();
				rate = Math.Max(0, value);
			}
		}

		public float startLifetime
		{
			get { return lifetime; }
			set { lifetime = value; }
		}

		public float startSize
		{
			get { return size; }
			set { size = value; }
		}

		public float startSpeed
		{
			get { return speed; }
			set { speed = value; }
		}

		public Color startColor
		{
			get { return tint; }
			set { tint = value; }
		}

		public bool loop
		{
			get { return looping; }
			set
			{
				Simulate();
				looping = value;
			}
		}

		public float duration
		{
			get { return cycle; }
		}

		public int maxParticles
		{
			get { return capacity; }
			set { capacity = Math.Max(0, value); }
		}

		public float playbackSpeed
		{
			get { return simulationSpeed; }
			set
			{
				Simulate();
				simulationSpeed = value;
			}
		}

		// This system and, when asked, the ones on its child objects.
		List<ParticleSystem> Systems(bool withChildren)
		{
			List<ParticleSystem> list = new List<ParticleSystem>();
			list.Add(this);
			if (withChildren && gameObject != null)
				foreach (Component c in gameObject.GetComponentsInChildren(typeof(ParticleSystem), true))
					if (c != this)
						list.Add((ParticleSystem)c);
			return list;
		}

		public void Play()
		{
			Play(true);
		}

		// Starts emitting (a paused system goes on where it was).
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.Simulate();
				if (p.paused)
					p.paused = false;
				else if (!p.playing)
				{
					p.playTime = 0;
					p.pendingEmission = 0;
				}
				p.playing = true;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		// Stops emitting; the particles already out live on.
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.Simulate();
				p.playing = false;
				p.paused = false;
			}
		}

		public void Pause()
		{
			Pause(true);
		}

		// Freezes the system: no emission, no ageing, until Play.
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.Simulate();
				p.paused = true;
			}
		}

		public void Clear()
		{
			Clear(true);
		}

		// Removes every particle.
		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.Simulate();
				p.deaths = new float[0];
				p.counts = new int[0];
			}
		}
	}
}
