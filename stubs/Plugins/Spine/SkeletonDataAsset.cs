// Stand-in for the Spine runtime's SkeletonDataAsset (not Spine itself): hands the host-built
// skeleton data to a SkeletonAnimation.
namespace Spine.Unity {
	public class SkeletonDataAsset {
		private readonly AnimationStateData stateData;

		public SkeletonDataAsset (SkeletonData skeletonData) {
			stateData = new AnimationStateData(skeletonData);
		}

		public AnimationStateData GetAnimationStateData () {
			return stateData;
		}
	}
}
