namespace AnimationOrTween
{
	/// <summary>
	/// Professional tweening options.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
}
