using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// When playing the animation in forward mode should we make buttons invisible?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// DisableAfterReverse is -1 and DisableAfterForward is 1, matching the signs in Direction.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}
}
