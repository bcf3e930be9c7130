// Stand-in for the Spine runtime's skeleton data (not Spine itself): clips with a duration and
// named events, and slots with their attachments, built in code by the host.
using System.Collections.Generic;

namespace Spine {
	public class SkeletonData {
		public ExposedList<Animation> Animations = new ExposedList<Animation>();
		internal readonly Dictionary<string, Attachment[]> slots = new Dictionary<string, Attachment[]>();

		/// <summary>
		/// Adds a clip of the given length in seconds, with named events at times within it.
		/// </summary>
		public Animation AddAnimation (string name, float duration, params (string name, float time)[] events) {
			var animation = new Animation(name, duration);
			foreach (var e in events)
				animation.Events.Add(new Event(e.time, new EventData(e.name)));
			Animations.Add(animation);
			return animation;
		}

		/// <summary>
		/// Adds a slot that can show the named attachments; it starts with the first one (none if
		/// none is given).
		/// </summary>
		public void AddSlot (string name, params string[] attachments) {
			slots[name] = System.Array.ConvertAll(attachments, a => new Attachment(a));
		}

		public Animation FindAnimation (string name) {
			foreach (Animation animation in Animations)
				if (animation.Name == name) return animation;
			return null;
		}
	}

	public class Animation {
		internal readonly List<Event> Events = new List<Event>();

		public Animation (string name, float duration) {
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }
		public float Duration { get; private set; }
	}

	public class EventData {
		public EventData (string name) {
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class Event {
		public Event (float time, EventData data) {
			Time = time;
			Data = data;
		}

		public float Time { get; private set; }
		public EventData Data { get; private set; }
	}

	public class AnimationStateData {
		public SkeletonData skeletonData;

		public AnimationStateData (SkeletonData skeletonData) {
			this.skeletonData = skeletonData;
		}
	}
}
