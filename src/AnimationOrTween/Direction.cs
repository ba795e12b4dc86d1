using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction tells us where we want the animation to play
	/// Forward means the animation will be playing from beginning to end.
	/// Reverse means the animation will play from end to beginning.
	/// Toggle means the animation will reverse its play direction with each activation.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the direction: -1 reverse, 1 forward. 0 toggles on each activation.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
