/*
 * Block states; EMPTY is zero, so default-initialized values start as EMPTY.
 */
using UnityEngine;

public enum BlockState
{
	EMPTY = 0,
	IDLE = 1,
	SELECT = 2,
	FOCUS = 3,
	SAMENUMBER = 4,
}
