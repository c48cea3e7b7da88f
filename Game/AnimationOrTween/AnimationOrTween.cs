using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction enum allows you to be specific about the intended direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed so that a direction can be flipped by negating it; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Type of action you want the tween to take if the object happens to be disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do if the game object is disabled after the tween has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values follow the Direction sign convention: -1 means disable after playing in
		/// reverse, 1 after playing forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Event notification trigger mode.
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
		OnSelectFalse,
	}
}
