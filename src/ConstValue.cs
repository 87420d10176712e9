/*
 * Game-wide constants: a version string and a level count of five.
 */
using UnityEngine;

public struct ConstValue
{
	public const string Version = "1.0.4";
	public const int Level_Count = 5;
}
