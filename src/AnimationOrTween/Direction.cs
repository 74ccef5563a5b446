namespace AnimationOrTween
{
	/// <summary>
	/// Direction to animate the tweeners in.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// Animate backwards.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the animation direction.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Animate forward from where it's at starting from its current value.
		/// </summary>

		Forward = 1,
	}
}
