/*
 * Contract for a skeleton animation component that exposes its Spine Skeleton and raises update
 * hooks at local, world and completion stages.
 */
using UnityEngine;
using Spine;

/// <summary>
/// Sent before a skeletonRenderer instance is updated.
/// Changes made to the skeletonRenderer will affect the next update.
/// </summary>
public delegate void UpdateBonesDelegate (ISkeletonAnimation skeletonRenderer);

public interface ISkeletonAnimation
{
	event UpdateBonesDelegate UpdateLocal;
    event UpdateBonesDelegate UpdateWorld;
    event UpdateBonesDelegate UpdateComplete;

	void LateUpdate ();
	Skeleton Skeleton { get; }
}
