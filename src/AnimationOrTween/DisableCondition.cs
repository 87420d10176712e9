namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the animation-based object has been disabled by the time the animation has finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do not do anything special.
		/// </summary>
		DoNotDisable = 0,
		
		/// <summary>
		/// Disable the game object when the animation finishes playing in reverse.
		/// Typically used on a panel or a tool tip.
		/// </summary>
		DisableAfterReverse = -1,

		/// <summary>
		/// Disable the game object when the animation finishes playing.
		/// </summary>
		DisableAfterForward = 1,
	}
}
