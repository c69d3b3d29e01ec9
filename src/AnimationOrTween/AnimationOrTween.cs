/*
 * Settings for how a tween starts, finishes and plays when triggered through EventDelegate.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// How the tween should behave once it's played (when activated via EventDelegate).
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// What to do with the tweener once it finishes tweening (when activated via EventDelegate).
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 means reverse, 1 forward, and 0 neither.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Direction that the tween should play in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
