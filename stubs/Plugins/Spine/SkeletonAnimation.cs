// Stand-in for the Spine runtime's SkeletonAnimation component (not Spine itself): builds the
// skeleton and its AnimationState in Awake from skeletonDataAsset, which the host sets before
// then, and advances the state by Time.deltaTime each Update. Nothing is rendered.
using UnityEngine;
using Spine;
using Spine.Unity;

public class SkeletonAnimation : MonoBehaviour, ISkeletonAnimation {
	public SkeletonDataAsset skeletonDataAsset;
	/// <summary>
	/// Null until Awake has run with a skeletonDataAsset.
	/// </summary>
	public Spine.AnimationState state;

	public event UpdateBonesDelegate UpdateLocal;
	public event UpdateBonesDelegate UpdateWorld;
	public event UpdateBonesDelegate UpdateComplete;

	public Skeleton Skeleton { get; private set; }

	protected void Awake () {
		if (skeletonDataAsset != null) {
			AnimationStateData stateData = skeletonDataAsset.GetAnimationStateData();
			Skeleton = new Skeleton(stateData.skeletonData);
			state = new Spine.AnimationState(stateData);
		}
	}

	protected void Update () {
		if (state == null) return;
		state.Update(Time.deltaTime);
		if (UpdateLocal != null) UpdateLocal(this);
		if (UpdateWorld != null) UpdateWorld(this);
		if (UpdateComplete != null) UpdateComplete(this);
	}

	public void LateUpdate () {
	}
}
