/*
 * Playback direction whose values are signs: -1 reverse, 1 forward, 0 toggle.
 */
using UnityEngine;

namespace AnimationOrTween {
	public enum Direction {
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	};
}
