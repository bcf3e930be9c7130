// Stand-in for the Spine runtime's skeleton (not Spine itself): tint colour and the attachment
// each slot shows. Nothing is rendered.
using System;
using System.Collections.Generic;

namespace Spine {
	public class Skeleton {
		public float r = 1, g = 1, b = 1, a = 1;
		private readonly SkeletonData data;
		private readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

		public Skeleton (SkeletonData data) {
			this.data = data;
			foreach (var entry in data.slots)
				slots[entry.Key] = new Slot(entry.Key) { Attachment = entry.Value.Length > 0 ? entry.Value[0] : null };
		}

		/// <summary>
		/// Null when the skeleton has no slot by that name.
		/// </summary>
		public Slot FindSlot (string slotName) {
			Slot slot;
			return slots.TryGetValue(slotName, out slot) ? slot : null;
		}

		/// <summary>
		/// Null when the slot or the attachment is unknown.
		/// </summary>
		public Attachment GetAttachment (string slotName, string attachmentName) {
			Attachment[] attachments;
			if (attachmentName == null || !data.slots.TryGetValue(slotName, out attachments)) return null;
			return Array.Find(attachments, a => a.Name == attachmentName);
		}

		/// <summary>
		/// A null attachment name empties the slot; an unknown slot or attachment throws.
		/// </summary>
		public void SetAttachment (string slotName, string attachmentName) {
			Slot slot = FindSlot(slotName);
			if (slot == null) throw new ArgumentException("Slot not found: " + slotName, "slotName");
			Attachment attachment = null;
			if (attachmentName != null) {
				attachment = GetAttachment(slotName, attachmentName);
				if (attachment == null) throw new ArgumentException("Attachment not found: " + attachmentName + " in slot " + slotName, "attachmentName");
			}
			slot.Attachment = attachment;
		}
	}

	public class Slot {
		public Slot (string name) {
			Name = name;
		}

		public string Name { get; private set; }
		public Attachment Attachment { get; set; }
	}

	public class Attachment {
		public Attachment (string name) {
			Name = name;
		}

		public string Name { get; private set; }
	}
}
