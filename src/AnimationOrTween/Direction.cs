namespace AnimationOrTween
{
	/// <summary>
	/// Direction to animate the playback. Forward plays it normally, reverse makes it go in reverse, and toggle alternates between the two.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signs match DisableCondition: -1 for reverse, 1 for forward.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
