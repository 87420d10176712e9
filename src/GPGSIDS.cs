/// <summary>
/// Play Games identifiers held as compile-time string constants: five leaderboard IDs and 33
/// achievement IDs, named by number rather than by meaning. Because they are const, their values
/// are copied into calling code when it is compiled, so any assembly that references them must be
/// rebuilt after a change. GPGSIds_IOS holds the same 38 values under descriptive names.
/// </summary>
public static class GPGSIds {

	/// <summary>
	/// Same value as GPGSIds_IOS.leaderboard_basic; the two classes name this leaderboard
	/// differently, so match them by value, not by name.
	/// </summary>
	public const string leaderboard_beginner = "YOUR_PLAY_GAMES_ID_01";

	public const string leaderboard_easy = "YOUR_PLAY_GAMES_ID_02";

	public const string leaderboard_normal = "YOUR_PLAY_GAMES_ID_03";

	public const string leaderboard_hard = "YOUR_PLAY_GAMES_ID_04";

	/// <summary>
	/// Equal to GPGSIds_IOS.leaderboard_extreme, since no member there is named expert.
	/// </summary>
	public const string leaderboard_expert = "YOUR_PLAY_GAMES_ID_05";

	/// <summary>
	/// This first achievement has no numeric suffix and the rest start at achievement_2, so each
	/// achievement_n holds the value numbered n plus five.
	/// </summary>
	public const string achievement = "YOUR_PLAY_GAMES_ID_06";

	public const string achievement_2 = "YOUR_PLAY_GAMES_ID_07";

	public const string achievement_3 = "YOUR_PLAY_GAMES_ID_08";

	public const string achievement_4 = "YOUR_PLAY_GAMES_ID_09";

	public const string achievement_5 = "YOUR_PLAY_GAMES_ID_10";

	public const string achievement_6 = "YOUR_PLAY_GAMES_ID_11";

	public const string achievement_7 = "YOUR_PLAY_GAMES_ID_12";

	public const string achievement_8 = "YOUR_PLAY_GAMES_ID_13";

	public const string achievement_9 = "YOUR_PLAY_GAMES_ID_14";

	public const string achievement_10 = "YOUR_PLAY_GAMES_ID_15";

	public const string achievement_11 = "YOUR_PLAY_GAMES_ID_16";

	public const string achievement_12 = "YOUR_PLAY_GAMES_ID_17";

	public const string achievement_13 = "YOUR_PLAY_GAMES_ID_18";

	public const string achievement_14 = "YOUR_PLAY_GAMES_ID_19";

	public const string achievement_15 = "YOUR_PLAY_GAMES_ID_20";

	public const string achievement_16 = "YOUR_PLAY_GAMES_ID_21";

	public const string achievement_17 = "YOUR_PLAY_GAMES_ID_22";

	public const string achievement_18 = "YOUR_PLAY_GAMES_ID_23";

	public const string achievement_19 = "YOUR_PLAY_GAMES_ID_24";

	public const string achievement_20 = "YOUR_PLAY_GAMES_ID_25";

	public const string achievement_21 = "YOUR_PLAY_GAMES_ID_26";

	public const string achievement_22 = "YOUR_PLAY_GAMES_ID_27";

	public const string achievement_23 = "YOUR_PLAY_GAMES_ID_28";

	public const string achievement_24 = "YOUR_PLAY_GAMES_ID_29";

	public const string achievement_25 = "YOUR_PLAY_GAMES_ID_30";

	public const string achievement_26 = "YOUR_PLAY_GAMES_ID_31";

	public const string achievement_27 = "YOUR_PLAY_GAMES_ID_32";

	public const string achievement_28 = "YOUR_PLAY_GAMES_ID_33";

	public const string achievement_29 = "YOUR_PLAY_GAMES_ID_34";

	public const string achievement_30 = "YOUR_PLAY_GAMES_ID_35";

	public const string achievement_31 = "YOUR_PLAY_GAMES_ID_36";

	public const string achievement_32 = "YOUR_PLAY_GAMES_ID_37";

	/// <summary>
	/// The last achievement; its value equals GPGSIds_IOS.achievement_are_you_sleeping.
	/// </summary>
	public const string achievement_33 = "YOUR_PLAY_GAMES_ID_38";


}
