/*
 * Solve modes: NONE is zero, while INPUT and NOTE are the active choices.
 */
using UnityEngine;

public enum SolveMode
{
	NONE = 0,
	INPUT = 1,
	NOTE = 2,
}
