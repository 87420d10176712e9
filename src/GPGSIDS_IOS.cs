/// <summary>
/// Holds the same 38 Play Games identifiers as GPGSIds, keyed by descriptive names instead of
/// numbers, with leaderboard and achievement constants interleaved in no sorted order. Each value
/// appears exactly once here, and each matches exactly one constant in GPGSIds with the same
/// string. As compile-time constants, the values are embedded in referencing code when that code is
/// compiled.
/// </summary>
public static class GPGSIds_IOS {

	/// <summary>
	/// Declaration order does not follow the values: this first member matches
	/// GPGSIds.achievement_26, not the first achievement.
	/// </summary>
	public const string achievement_everythings_in_my_head = "YOUR_PLAY_GAMES_ID_31";

	public const string achievement_then_you_will_get = "YOUR_PLAY_GAMES_ID_09";

	public const string achievement_are_you_sleeping = "YOUR_PLAY_GAMES_ID_38";

	public const string achievement_the_achievement = "YOUR_PLAY_GAMES_ID_10";

	public const string achievement_eraser = "YOUR_PLAY_GAMES_ID_37";

	public const string achievement_believe_me = "YOUR_PLAY_GAMES_ID_30";

	/// <summary>
	/// Matches GPGSIds.achievement, the first achievement value.
	/// </summary>
	public const string achievement_its_hard_at_first = "YOUR_PLAY_GAMES_ID_06";

	public const string leaderboard_normal = "YOUR_PLAY_GAMES_ID_03";

	public const string achievement_and_keep_going = "YOUR_PLAY_GAMES_ID_08";

	public const string achievement_point_of_no_return = "YOUR_PLAY_GAMES_ID_32";

	public const string achievement_do_think_twice = "YOUR_PLAY_GAMES_ID_35";

	public const string achievement_speedster = "YOUR_PLAY_GAMES_ID_24";

	public const string achievement_solving_machine = "YOUR_PLAY_GAMES_ID_14";

	public const string achievement_no_problem = "YOUR_PLAY_GAMES_ID_25";

	public const string achievement_birth_of_sudoku_master = "YOUR_PLAY_GAMES_ID_17";

	public const string achievement_first_step = "YOUR_PLAY_GAMES_ID_11";

	public const string achievement_its_so_easy = "YOUR_PLAY_GAMES_ID_26";

	public const string leaderboard_easy = "YOUR_PLAY_GAMES_ID_02";

	/// <summary>
	/// Named extreme here, but its value equals GPGSIds.leaderboard_expert.
	/// </summary>
	public const string leaderboard_extreme = "YOUR_PLAY_GAMES_ID_05";

	public const string achievement_god_of_the_sudoku = "YOUR_PLAY_GAMES_ID_19";

	public const string achievement_haste = "YOUR_PLAY_GAMES_ID_21";

	public const string achievement_6th_sense = "YOUR_PLAY_GAMES_ID_16";

	public const string achievement_with_patience = "YOUR_PLAY_GAMES_ID_07";

	public const string achievement_puzzle_specialist = "YOUR_PLAY_GAMES_ID_15";

	public const string achievement_mach_finger = "YOUR_PLAY_GAMES_ID_22";

	public const string achievement_harder_better = "YOUR_PLAY_GAMES_ID_27";

	public const string achievement_sprint = "YOUR_PLAY_GAMES_ID_20";

	public const string achievement_genius = "YOUR_PLAY_GAMES_ID_13";

	public const string achievement_i_am_brilliant = "YOUR_PLAY_GAMES_ID_29";

	public const string achievement_there_is_no_mistake = "YOUR_PLAY_GAMES_ID_33";

	public const string leaderboard_hard = "YOUR_PLAY_GAMES_ID_04";

	/// <summary>
	/// Named basic here, but its value equals GPGSIds.leaderboard_beginner.
	/// </summary>
	public const string leaderboard_basic = "YOUR_PLAY_GAMES_ID_01";

	public const string achievement_grow_up = "YOUR_PLAY_GAMES_ID_12";

	public const string achievement_singularity_point = "YOUR_PLAY_GAMES_ID_18";

	public const string achievement_the_flash = "YOUR_PLAY_GAMES_ID_23";

	public const string achievement_back_to_the_past = "YOUR_PLAY_GAMES_ID_36";

	public const string achievement_maybe_ok = "YOUR_PLAY_GAMES_ID_28";

	/// <summary>
	/// Declared last, yet it matches GPGSIds.achievement_29; GPGSIds.achievement_33 matches
	/// achievement_are_you_sleeping instead.
	/// </summary>
	public const string achievement_good_choice = "YOUR_PLAY_GAMES_ID_34";


}
