namespace AnimationOrTween
{
	/// <summary>
	/// Whether the linked object will be activated prior to tweening or not.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Unity saves enum fields as integers, so inserting members shifts stored values.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
