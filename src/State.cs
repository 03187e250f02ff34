/// <summary>
/// Screen state kept by UI_Logo, UI_Intro and UI_Tutorial.
/// </summary>
public enum State
{
	Idle,
}

/// <summary>
/// The intro's sound toggles, named toggleOn and toggleOff.
/// </summary>
public enum ToggleSound
{
	On,
	Off,
}
