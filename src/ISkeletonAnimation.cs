/*
 * Contract for Spine animation components: callers hook bone update stages through events, each
 * given the SkeletonRenderer, and read the Skeleton.
 */
using Spine;
using UnityEngine;

public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;
	void LateUpdate();
	Skeleton Skeleton { get; }
}
