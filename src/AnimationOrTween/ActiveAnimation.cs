using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Values match the play direction's sign. Toggle is 0 and has no fixed direction.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	// What to do if the target game object happens to be inactive
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	// What to do with the target after the tween finishes
	public enum DisableCondition
	{
		/// <summary>
		/// Each value matches the Direction of the play after which the target is disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
