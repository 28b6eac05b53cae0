/// <summary>
/// Called when a tween ends.
/// </summary>
public delegate void TweenFinishCB();
