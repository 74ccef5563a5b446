namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the target object if the tween finishes disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Don't do anything.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the object and then play the animation.
		/// </summary>

		EnableThenPlay = 1,
	}
}
