namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the animation-based object has been disabled by the time the animation has finished playing.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing special.
		/// </summary>

		DoNothing = 0,
		
		/// <summary>
		/// Enable the animation and continue playing in the current direction.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Ignore the "disabled" state of the game object, behaving as if it was never disabled. This is the default behavior.
		/// </summary>

		IgnoreDisabledState = 2,
	}
}
