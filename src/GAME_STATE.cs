/*
 * Top-level game states; NONE is zero and is the default value.
 */
using UnityEngine;

public enum GAME_STATE
{
	NONE = 0,
	TITLE = 1,
	PLAY = 2,
	PAUSE = 3,
	RESULT = 4,
	START_LEVEL = 5,
}
