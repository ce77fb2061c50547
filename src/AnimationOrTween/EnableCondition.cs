/*
 * Two enable choices with implicit values 0 and 1: do nothing, or enable then play.
 */
using UnityEngine;

namespace AnimationOrTween {

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
