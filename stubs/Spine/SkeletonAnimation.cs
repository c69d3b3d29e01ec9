/*
 * Stand-in for spine-unity: the SkeletonRenderer component (global namespace, as the old layout that
 * src/ISkeletonAnimation.cs names), its SkeletonAnimation (Spine.Unity) that advances the animation
 * state every frame, and the skeleton data asset (a blank placeholder: the art is missing).
 */
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public Spine.Unity.SkeletonDataAsset skeletonDataAsset;
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public Spine.AnimationState state;

        void Awake()
        {
            Reset();
        }

        // Rebuilds the skeleton from skeletonDataAsset: a fresh state with no animation.
        public void Reset()
        {
            state = new Spine.AnimationState();
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
