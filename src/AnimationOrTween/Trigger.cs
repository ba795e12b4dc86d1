/*
 * Names the events a notification can fire on; several come in True and False variants.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Event notification triggers.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
