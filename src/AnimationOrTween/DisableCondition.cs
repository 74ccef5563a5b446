namespace AnimationOrTween
{
	/// <summary>
	/// Condition that will trigger the object to be disabled after the animation completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Don't disable the object.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the object after the tween animates backwards.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Disable the object after the tween animates forward.
		/// </summary>

		DisableAfterForward = 1,
	}
}
