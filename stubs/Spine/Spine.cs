// Stand-in for the Spine runtime (namespace Spine): skeleton data, skeletons, skins, slots and the animation state, which plays animations on tracks over simulated time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	// A list whose Items array holds exactly its items.
	public class ExposedList<T>
	{
		public T[] Items = new T[0];

		internal void Add(T item)
		{
			Array.Resize(ref Items, Items.Length + 1);
			Items[Items.Length - 1] = item;
		}
	}

	public class Animation
	{
		internal Animation(string name, float duration) { Name = name; Duration = duration; }
		public string Name { get; }
		public string name => Name;
		internal readonly float Duration;
	}

	public class Skin
	{
		internal Skin(string name) { Name = name; }
		public string Name { get; }
	}

	// The skeleton has no slots: no data holds them.
	public class Slot { }

	// Skeleton data. No Spine export is read here, so the data knows no names of its own: every animation,
	// or skin asked for by name is made on first request (an animation lasts PlaceholderDuration)
	// and listed from then on, so the game's code goes on.
	public class SkeletonData
	{
		internal const float PlaceholderDuration = 1f;

		public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();
		public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();
		internal readonly Skin DefaultSkin;

		internal SkeletonData() { DefaultSkin = FindSkin("default"); }

		static T Find<T>(ExposedList<T> list, Func<T, string> key, string name, Func<T> make)
		{
			if (string.IsNullOrEmpty(name)) return default;
			foreach (T item in list.Items) if (key(item) == name) return item;
			T made = make();
			list.Add(made);
			return made;
		}

		internal Animation FindAnimation(string animationName) { return Find(Animations, a => a.Name, animationName, () => new Animation(animationName, PlaceholderDuration)); }
		public Skin FindSkin(string skinName) { return Find(Skins, s => s.Name, skinName, () => new Skin(skinName)); }
	}

	public class Skeleton
	{
		internal Skeleton(SkeletonData data)
		{
			Data = data;
			Skin = data.DefaultSkin;
		}

		public SkeletonData Data { get; }
		public Skin Skin { get; set; }
		public ExposedList<Slot> Slots { get; } = new ExposedList<Slot>();
		public float R = 1f, G = 1f, B = 1f, A = 1f;

		public void SetToSetupPose() { }
		public void SetColor(Color color) { R = color.r; G = color.g; B = color.b; A = color.a; }
	}

	public class AnimationStateData
	{
		internal AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
		internal readonly SkeletonData SkeletonData;
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		internal float TrackTime, Delay;
		internal TrackEntry next;
		internal bool completed;
	}

	// Plays animations on tracks. Events fire as in Spine: Start when an entry becomes current, Complete each time
	// it reaches its animation's end (each loop for a looping one), End when it is replaced or cleared.
	// A non-looping entry stays current after it completes, until it is replaced or a queued entry follows.
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		public event TrackEntryDelegate Start, End, Complete;
		readonly AnimationStateData data;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<KeyValuePair<int, TrackEntry>> queue = new List<KeyValuePair<int, TrackEntry>>();
		bool draining;
		const float Eps = DG.Tweening.Tween.Eps;

		internal AnimationState(AnimationStateData data) { this.data = data; }

		void Queue(int kind, TrackEntry entry) { queue.Add(new KeyValuePair<int, TrackEntry>(kind, entry)); }

		// Listeners run in the order the events happened (0 Start, 1 End, 2 Complete); they may change the tracks.
		void Drain()
		{
			if (draining) return;
			draining = true;
			try
			{
				for (int i = 0; i < queue.Count; i++)
				{
					int kind = queue[i].Key;
					(kind == 0 ? Start : kind == 1 ? End : Complete)?.Invoke(queue[i].Value);
				}
			}
			finally
			{
				queue.Clear();
				draining = false;
			}
		}

		public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

		void SetCurrent(int index, TrackEntry entry)
		{
			while (tracks.Count <= index) tracks.Add(null);
			TrackEntry old = tracks[index];
			tracks[index] = entry;
			if (old != null) Queue(1, old);
			if (entry != null) Queue(0, entry);
		}

		static TrackEntry NewEntry(Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentException("animation cannot be null.");
			return new TrackEntry { Animation = animation, Loop = loop };
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(data.SkeletonData.FindAnimation(animationName), loop);
			SetCurrent(trackIndex, entry);
			Drain();
			return entry;
		}

		// The game's own Spine build adds this: with randomize the animation starts at a random point.
		public TrackEntry SetAnimation(int trackIndex, bool randomize, string animationName, bool loop)
		{
			TrackEntry entry = SetAnimation(trackIndex, animationName, loop);
			if (randomize) entry.TrackTime = UnityEngine.Random.Range(0f, entry.Animation.Duration);
			return entry;
		}

		// Queues after the track's last entry, delay seconds after it starts; 0 or less means when it (next) completes.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = NewEntry(data.SkeletonData.FindAnimation(animationName), loop);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null)
			{
				SetCurrent(trackIndex, entry);
				Drain();
				return entry;
			}
			while (last.next != null) last = last.next;
			last.next = entry;
			float d = last.Animation.Duration;
			if (delay <= 0f) delay += last.Loop && d > 0f ? d * (1 + (int)(last.TrackTime / d)) : d;
			entry.Delay = delay;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			TrackEntry old = GetCurrent(trackIndex);
			if (old == null) return;
			tracks[trackIndex] = null;
			Queue(1, old);
			Drain();
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
				if (tracks[i] != null) { Queue(1, tracks[i]); tracks[i] = null; }
			Drain();
		}

		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry e = tracks[i];
				if (e == null) continue;
				float last = e.TrackTime, d = e.Animation.Duration;
				e.TrackTime += delta;
				if (!e.Loop) { if (!e.completed && e.TrackTime + Eps >= d) { e.completed = true; Queue(2, e); } }
				else if (d <= 0f) Queue(2, e);
				else for (int n = (int)((e.TrackTime + Eps) / d) - (int)((last + Eps) / d); n > 0; n--) Queue(2, e);
				TrackEntry next = e.next;
				if (next != null && e.TrackTime + Eps >= next.Delay)
				{
					next.TrackTime = e.TrackTime - next.Delay;
					next.Delay = 0f;
					e.next = null;
					SetCurrent(i, next);
				}
			}
			Drain();
		}
	}
}
