/*
 * Two enable choices: do nothing (0), or enable then play (1).
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing = 0, 
		EnableThenPlay = 1,
	}
}
