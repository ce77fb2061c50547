/*
 * When to disable, keyed to the same signs: -1 after reverse, 1 after forward, 0 never.
 */
using UnityEngine;

namespace AnimationOrTween {

	public enum DisableCondition {
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	};
}
