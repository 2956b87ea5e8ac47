namespace AnimationOrTween
{
	/// <summary>
	/// What triggers the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Unity saves enum fields as integers, so keep members appended at the end.
		/// </summary>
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
