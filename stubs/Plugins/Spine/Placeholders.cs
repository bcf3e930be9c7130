// Stand-in for Spine runtime types that src/Spine's interfaces name but no job calls (not Spine
// itself): they exist so the interfaces compile, and hold nothing.
using System.Collections.Generic;

namespace Spine {
	public class ExposedList<T> : List<T> {
	}

	public class Skin {
	}

	public class AtlasPage {
	}

	public class RegionAttachment : Attachment {
		public RegionAttachment (string name) : base(name) {
		}
	}

	public class MeshAttachment : Attachment {
		public MeshAttachment (string name) : base(name) {
		}
	}

	public class WeightedMeshAttachment : Attachment {
		public WeightedMeshAttachment (string name) : base(name) {
		}
	}

	public class BoundingBoxAttachment : Attachment {
		public BoundingBoxAttachment (string name) : base(name) {
		}
	}
}

namespace Spine.Unity {
	public class SubmeshedMeshInstructions {
	}

	public class SubmeshedMesh {
	}
}
