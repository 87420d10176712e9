/*
 * Banner size options; the members carry implicit values starting at zero.
 */
using UnityEngine;

public enum BannerSize
{
	Banner, MediumRectangle, IABBanner, Leaderboard, SmartBanner, FullWidth
}
