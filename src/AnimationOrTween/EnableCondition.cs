using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// When the Tween should do something when Enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values 0 to 2. DoNothing, at 0, is what an unset field holds.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
