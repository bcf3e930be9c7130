// Stand-in for the Spine runtime's AnimationState (not Spine itself): plays clips of the skeleton
// data on tracks and raises Start, End, Complete and named events as time passes.
using System;
using System.Collections.Generic;

namespace Spine {
	public delegate void TrackDelegate (AnimationState state, int trackIndex);
	public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);
	public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);

	public class AnimationState {
		public event TrackDelegate Start;
		public event TrackDelegate End;
		/// <summary>
		/// Raised each time the clip's duration elapses: every loop of a looping clip, once for a
		/// clip that does not loop (which then holds its last frame).
		/// </summary>
		public event CompleteDelegate Complete;
		public event EventDelegate Event;

		private readonly SkeletonData data;
		private readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

		private class Track {
			public Animation animation;
			public bool loop;
			public float time;
			public int loops;
			public bool done;
		}

		public AnimationState (AnimationStateData data) {
			this.data = data.skeletonData;
		}

		/// <summary>
		/// Ends the clip playing on the track (End) and starts the named one (Start); an unknown
		/// name throws.
		/// </summary>
		public void SetAnimation (int trackIndex, string animationName, bool loop) {
			Animation animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			var track = new Track { animation = animation, loop = loop };
			bool replaced = tracks.ContainsKey(trackIndex);
			tracks[trackIndex] = track;
			if (replaced && End != null) End(this, trackIndex);
			if (tracks[trackIndex] == track && Start != null) Start(this, trackIndex);
		}

		/// <summary>
		/// Advances every track by delta seconds, raising the events passed and Complete at each
		/// end of the clip. A handler that sets another clip on the track stops the old one there.
		/// </summary>
		public void Update (float delta) {
			foreach (int index in new List<int>(tracks.Keys)) {
				Track track = tracks[index];
				float remaining = delta;
				while (!track.done && tracks[index] == track) {
					float duration = track.animation.Duration;
					float to = track.time + remaining;
					bool ends = to >= duration;
					foreach (Event e in track.animation.Events) {
						if (e.Time >= track.time && (e.Time < to || ends && e.Time <= duration) && tracks[index] == track && Event != null)
							Event(this, index, e);
					}
					if (!ends) {
						track.time = to;
						break;
					}
					remaining = to - duration;
					track.time = duration;
					track.loops++;
					if (!track.loop) track.done = true;
					if (tracks[index] == track && Complete != null) Complete(this, index, track.loops);
					if (!track.loop || duration <= 0) break;
					track.time = 0;
				}
			}
		}
	}
}
