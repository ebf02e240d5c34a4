namespace AnimationOrTween
{
	/// <summary>
	/// All animations that can be triggered by events.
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

	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signs, so Reverse and Forward can multiply a playback direction; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the tweened object was disabled on start?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do with the tweened object after the tween finishes?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction: -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
