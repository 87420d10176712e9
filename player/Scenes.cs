// The scenes, as Unity's scene files would hold them: the project's components on named objects,
// their inspector fields set, buttons wired as NGUI's UIButton onClick would be. Art is blank.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Builds the object trees of the two scenes and keeps the registries that Program reads. The
/// registries are static and are cleared only when GameScene is built again, so they describe the
/// GameScene built last.
/// </summary>
static class Scenes
{
	// What `show` lists: panels and popups, and marks that a player sees come and go.
	public static readonly List<GameObject> Panels = new List<GameObject>();
	/// <summary>
	/// Filled by Mark. Program's show command prints its active entries under "shown".
	/// </summary>
	public static readonly List<GameObject> Marks = new List<GameObject>();
	/// <summary>
	/// Each entry holds the 81 cells of one board in index order, as added by Board.
	/// </summary>
	public static readonly List<Blocks[]> Boards = new List<Blocks[]>();
	// What an active cover lies over: it takes the touches meant for that object.
	public static readonly Dictionary<GameObject, GameObject> Covers = new Dictionary<GameObject, GameObject>();

	/// <summary>
	/// The cell palette. Board hands Empty, Selected, Focus and SameNumber to each cell, and
	/// HelpPopup gets HelpLine and HelpCross. Program.Highlight maps a background back to a letter
	/// by exact equality, so these colours must stay distinct.
	/// </summary>
	public static readonly Color Empty = new Color(1f, 1f, 1f);
	public static readonly Color Selected = new Color(0.5f, 0.8f, 1f);
	public static readonly Color Focus = new Color(0.9f, 0.95f, 1f);
	public static readonly Color SameNumber = new Color(0.6f, 0.9f, 0.6f);
	public static readonly Color HelpLine = new Color(1f, 0.9f, 0.6f);
	public static readonly Color HelpCross = new Color(1f, 0.6f, 0.6f);

	public static void Register()
	{
		// Splash is a single object carrying the Splash component. GameScene is rebuilt by
		// BuildGameScene each time it loads.
		EngineHost.RegisterScene("Splash", () => new GameObject("Splash").AddComponent<Splash>());
		EngineHost.RegisterScene("GameScene", BuildGameScene);
	}

	static GameObject Obj(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Parents the object before SetActive runs. An object made active under a hidden panel is
		// active itself but not active in the hierarchy until the panel opens.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		// Every component gets its own child object named after it, so Program.Find can reach it
		// by that name or by its path.
		return Obj(parent, name).AddComponent<T>();
	}

	static GameObject Mark(GameObject parent, string name, bool active = true)
	{
		GameObject go = Obj(parent, name, active);
		Marks.Add(go);
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	static GameObject Button(GameObject parent, string name, Action<GameObject> onClick)
	{
		GameObject go = Obj(parent, name);
		// The delegate passes the button's own object, so a shared handler such as
		// GameManager.OnClickBtn tells buttons apart by name. Renaming a button here stops its
		// case there from matching.
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => onClick(go)));
		return go;
	}

	// A popup: hidden, with the scale tween that opens and closes it.
	static GameObject Popup(GameObject parent, string name, out TweenScale tween)
	{
		// The popup starts hidden. Adding it to Panels is what lets it become the top panel once
		// it is open.
		GameObject go = Obj(parent, name, false);
		Panels.Add(go);
		tween = go.AddComponent<TweenScale>();
		// The tween starts disabled, so Settled counts a closed popup as at rest.
		tween.enabled = false;
		return go;
	}

	static void OnFinish(UITweener tween, EventDelegate.Callback call)
	{
		tween.onFinished.Add(new EventDelegate(call));
	}

	static AnimationClip Clip(string name, float length, WrapMode wrapMode, string eventName)
	{
		AnimationClip clip = new AnimationClip();
		clip.length = length;
		clip.wrapMode = wrapMode;
		if (eventName != null)
			clip.AddEvent(new AnimationEvent { time = length, functionName = eventName });
		return clip;
	}

	// A mascot with its four clips; the idle one plays when shown.
	static GameObject Mascot(GameObject parent, string name)
	{
		// Each mascot is a Mark, so show lists it while it is active in the hierarchy. All four
		// clips loop, so Settled never waits on a mascot.
		GameObject go = Mark(parent, name);
		Animation ani = go.AddComponent<Animation>();
		ani.AddClip(Clip("char_idle", 1f, WrapMode.Loop, "OnFinishAniIdle"), "char_idle");
		ani.AddClip(Clip("char_bad", 0.5f, WrapMode.Loop, "OnFinishAniBad"), "char_bad");
		ani.AddClip(Clip("char_happy", 0.5f, WrapMode.Loop, "OnFinishAniHappy"), "char_happy");
		ani.AddClip(Clip("char_congs", 1f, WrapMode.Loop, "OnFinishAniCong"), "char_congs");
		go.AddComponent<CharAniManager>();
		return go;
	}

	static GameObject[] Mascots(GameObject parent, string prefix)
	{
		// Ten mascots. Entry i lines up with the character index that GameManager.ChangeChar and
		// ShowResult compare against selecteChar.
		GameObject[] list = new GameObject[10];
		for (int i = 0; i < list.Length; i++)
			list[i] = Mascot(parent, prefix + i);
		return list;
	}

	static Blocks[] Board(GameObject parent, string name, string cellPrefix)
	{
		GameObject board = Obj(parent, name);
		Blocks[] blocks = new Blocks[81];
		// Cells are created in index order (index = row*9 + col), the layout that
		// GameManager.blocks and Program.Show both assume.
		for (int i = 0; i < blocks.Length; i++)
		{
			Blocks block = Add<Blocks>(board, cellPrefix + i);
			block.labNumber = Label(block.gameObject, "Number");
			block.sprBg = Add<UISprite>(block.gameObject, "Bg");
			block.goNotes = new GameObject[9];
			for (int n = 0; n < 9; n++)
				block.goNotes[n] = Obj(block.gameObject, "Note_" + (n + 1), false);
			block.goDuplicate = Obj(block.gameObject, "Duplicate", false);
			block.goUniqueNote = Obj(block.gameObject, "UniqueNote", false);
			block.colors = new BlockColor { color_empty = Empty, color_selected = Selected, color_focus = Focus, color_number = SameNumber };
			block.numberColor = new NumberColor { fix_color = new Color(0f, 0f, 0f), focus_color = new Color(0f, 0f, 1f), idle_color = new Color(0.2f, 0.2f, 0.6f) };

			// The Effect sprite fades from 1 to 0 over 0.3 s. It starts disabled, so Settled
			// ignores it until the cell plays it, and when a run finishes it calls the cell's
			// OnFinishEffect.
			TweenAlpha effect = Add<UISprite>(block.gameObject, "Effect").gameObject.AddComponent<TweenAlpha>();
			effect.from = 1f;
			effect.to = 0f;
			effect.duration = 0.3f;
			effect.enabled = false;
			OnFinish(effect, block.OnFinishEffect);
			block.TA_Effect = effect;
			blocks[i] = block;
		}
		Boards.Add(blocks);
		return blocks;
	}

	static void BuildGameScene()
	{
		// The registries are static. Clearing them keeps a reload of GameScene from stacking a
		// second copy of every panel, board and cover.
		Panels.Clear();
		Marks.Clear();
		Boards.Clear();
		Covers.Clear();

		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		// One delegate serves the title, game and result buttons. GameManager.OnClickBtn switches
		// on the button's name.
		Action<GameObject> gmClick = gm.OnClickBtn;

		// Managers
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.gameObject.AddComponent<AudioSource>();
		// Makes one blank AudioClip per Sound_ID name, named after it, in the order Enum.GetNames
		// returns.
		string[] clipNames = Enum.GetNames(typeof(SoundManager.Sound_ID));
		sound.mClip = new AudioClip[clipNames.Length];
		for (int i = 0; i < clipNames.Length; i++)
			sound.mClip[i] = new AudioClip { name = clipNames[i] };

		ADManager ad = new GameObject("ADManager").AddComponent<ADManager>();
		ad.InterstitialFreeCount = 0;
		ad.Android_Unit_ID = new AdUnitID { APP = "app-android", Banner = "banner", Interstitial = "interstitial", RewardVideo = "rewarded", HouseAd = "house" };
		ad.IOS_Unit_ID = new AdUnitID { APP = "app-ios", Banner = "banner", Interstitial = "interstitial", RewardVideo = "rewarded", HouseAd = "house" };
		ad.bannerAdSet = new BannerAdSetting { adSize = BannerSize.Banner, adPosition = AdPosition.Bottom };
		ad.InterstitialADSet = new InterstitialAdSetting { enable = true, adTerm = 5 };
		ad.HouseADSet = new HouseAdSetting { enable = true, adTermCount = 3 };
		ad.RewardedADSet = new RewardedAdSetting { enable = true, adTerm = 5, requestAgainSeconds = 5 };

		PopupManager popups = new GameObject("PopupManager").AddComponent<PopupManager>();

		GameObject ui = new GameObject("UI");
		// The difficulty label sits under Top, an active object outside every panel, so it shows
		// on all screens.
		gm.labDifficulty = Label(Obj(ui, "Top"), "Difficulty");

		// Title
		GameObject title = Obj(ui, "Title");
		// Title is the first Panels entry and the only panel built active, so it is the top panel
		// until another one opens.
		Panels.Add(title);
		gm.goTitle = title;
		foreach (string name in new[] { "1_Start_Btn", "1_Difficult_Btn", "1_Char_Btn", "1_Shop_Btn", "1_Setting_Btn", "1_Achive_Btn", "1_More_Btn", "1_Statistic_Btn", "1_Help_Btn" })
			Button(title, name, gmClick);
		gm.goCharacters = Mascots(title, "TitleChar_");

		// Game
		GameObject game = Obj(ui, "Game", false);
		Panels.Add(game);
		gm.goGame = game;
		gm.blocks = Board(game, "Board", "");
		gm.labTime = Label(game, "Time");
		gm.goNoteMode = Mark(game, "NoteMode", false);
		gm.goNumberBtns = new GameObject[9];
		for (int i = 0; i < 9; i++)
			gm.goNumberBtns[i] = Button(game, "2_Num_" + (i + 1) + "_Btn", gmClick);
		foreach (string name in new[] { "2_Note_Btn", "2_Erase_Btn", "2_Undo_Btn", "2_QuickMemo_Btn", "2_Pause_Btn" })
			Button(game, name, gmClick);
		gm.labHintCount = Label(Button(game, "2_Hint_Btn", gmClick), "HintCount");

		// Pause panel
		GameObject pauseRoot = Obj(ui, "Pause", false);
		Panels.Add(pauseRoot);
		gm.pause_grp = new PAUSE_GRP { root = pauseRoot };
		Pause pause = pauseRoot.AddComponent<Pause>();
		CheckRewardAD reward = pauseRoot.AddComponent<CheckRewardAD>();
		foreach (string name in new[] { "4_Retry_Btn", "4_Difficult_Btn", "4_Exit_Btn", "3_Setting_Btn", "3_Help_Btn", "4_Play_Btn" })
			Button(pauseRoot, name, pause.OnclickBtn);
		// The reward button calls OnClickShowAD directly and ignores the object it is passed.
		GameObject rewardBtn = Button(pauseRoot, "5_RewardAD_Btn", go => reward.OnClickShowAD());
		reward.goWaitAD = Mark(pauseRoot, "WaitAD");
		// WaitAD is created active. While it stays active, the reward button counts as covered, so
		// tap reports it instead of clicking it.
		Covers.Add(rewardBtn, reward.goWaitAD);
		reward.labWaitTime = Label(reward.goWaitAD, "WaitTime");

		// Result panel: its clip ends with OnFinishResultAni.
		GameObject resultRoot = Obj(ui, "Result", false);
		Panels.Add(resultRoot);
		Animation resultAni = resultRoot.AddComponent<Animation>();
		// The result clip plays once, so Settle waits for it to end. Its end event,
		// OnFinishResultAni, goes to the AnimantionEvent component on the same object.
		resultAni.AddClip(Clip("result", 1f, WrapMode.Once, "OnFinishResultAni"), "result");
		resultRoot.AddComponent<AnimantionEvent>();
		RESULT_GRP result = new RESULT_GRP();
		result.root = resultRoot;
		result.labDifficultyName = Label(resultRoot, "DifficultyName");
		result.labScore = Label(resultRoot, "Score");
		result.labBestScore = Label(resultRoot, "BestScore");
		result.goNewBest = Mark(resultRoot, "NewBest");
		TweenScale bestTween = result.goNewBest.AddComponent<TweenScale>();
		// The NewBest mark scales in from 1.5x over 0.3 s.
		bestTween.from = new Vector3(1.5f, 1.5f, 1f);
		bestTween.duration = 0.3f;
		result.goNewBest.AddComponent<ResetTween>();
		result.labTotalPoint = Label(resultRoot, "TotalPoint");
		result.labPlayTime = Label(resultRoot, "PlayTime");
		result.ExpGauge = Add<UISlider>(resultRoot, "ExpGauge");
		result.goCharacters = Mascots(resultRoot, "ResultChar_");
		result.labStartBtnName = Label(Button(resultRoot, "6_Next_Btn", gmClick), "StartBtnName");
		gm.result_grp = result;

		// The popups are built last, so in Panels they come after Title, Game, Pause and Result
		// and stack above them.
		BuildPopups(ui, gm, popups);
	}

	static void BuildPopups(GameObject ui, GameManager gm, PopupManager popups)
	{
		TweenScale tween;
		UI_GRP grp = new UI_GRP();
		gm.ui_grp = grp;

		// Difficulty: each name label sits under its button.
		DiffPopup diff = Popup(ui, "DiffPopup", out tween).AddComponent<DiffPopup>();
		// The tween is stored on the popup and its end calls OnFinishScale. Every popup below
		// repeats this pair.
		diff.tweenOpen = tween;
		OnFinish(tween, diff.OnFinishScale);
		diff.color_selected = new Color(1f, 0.5f, 0f);
		diff.color_normal = new Color(0.3f, 0.3f, 0.3f);
		diff.labDifficultyName = new UILabel[ConstValue.Level_Count];
		for (int i = 0; i < diff.labDifficultyName.Length; i++)
		{
			GameObject btn = Button(diff.gameObject, "10_DIFF_" + i + "_Btn", diff.OnClickBtn);
			// Buttons are spaced 100 units apart vertically, one per level, and each carries its
			// name label as a child.
			btn.transform.localPosition = new Vector3(0f, -100f * i, 0f);
			// The label text is looked up once, at build time, through FunnyLocalize in the
			// language current then.
			diff.labDifficultyName[i] = Label(btn, "DiffName_" + i, FunnyLocalize.GetString("DIFF_" + i));
		}
		diff.goFocus = Obj(diff.gameObject, "Focus");
		diff.goSelecteGrp = Obj(diff.gameObject, "SelectGrp");
		Button(diff.gameObject, "4_Close_Btn", diff.OnClickBtn);
		Button(diff.gameObject, "5_Change_Btn", diff.OnClickBtn);
		grp.ui_DifficultyPopup = diff;

		// Mascots
		CharPopup chars = Popup(ui, "CharPopup", out tween).AddComponent<CharPopup>();
		chars.tweenOpen = tween;
		OnFinish(tween, chars.OnFinishScale);
		chars.labPoint = Label(chars.gameObject, "Point");
		chars.charItems = new CharItem[10];
		for (int i = 0; i < chars.charItems.Length; i++)
		{
			GameObject itemGo = Obj(chars.gameObject, "CharItem_" + i);
			CharItem item = itemGo.AddComponent<CharItem>();
			// Each character item is a button whose click goes straight to CharItem.OnClickSelect,
			// not through a switch on names.
			itemGo.AddComponent<UIButton>().onClick.Add(new EventDelegate(item.OnClickSelect));
			item.m_iIndex = i;
			item.goUnLockGrp = Obj(itemGo, "UnLock_" + i);
			item.charAni = Mascot(item.goUnLockGrp, "CharItemChar_" + i).GetComponent<CharAniManager>();
			// Selected_i lives inside the unlock group, so it can show only while that group is
			// active.
			item.goSelected = Mark(item.goUnLockGrp, "Selected_" + i, false);
			item.goLockGrp = Mark(itemGo, "Lock_" + i, false);
			item.labOpenPoint = Label(item.goLockGrp, "OpenPoint_" + i);
			// Lock_i covers the whole item. While Lock_i is active, a tap on the item is reported
			// as covered; it starts hidden.
			Covers.Add(itemGo, item.goLockGrp);
			chars.charItems[i] = item;
		}
		Button(chars.gameObject, "4_Close_Btn", chars.OnClickBtn);
		grp.ui_CharPopup = chars;

		// Shop
		ShopPopup shop = Popup(ui, "ShopPopup", out tween).AddComponent<ShopPopup>();
		shop.tweenOpen = tween;
		OnFinish(tween, shop.OnFinishScale);
		string[] buyButtons = { "5_Hint_5_Btn", "5_Hint_15_Btn", "5_Hint_unlimit_Btn", "5_ad_free_Btn" };
		shop.labPrices = new UILabel[buyButtons.Length];
		for (int i = 0; i < buyButtons.Length; i++)
			shop.labPrices[i] = Label(Button(shop.gameObject, buyButtons[i], shop.OnClickBtn), "Price_" + i);
		// The unlimited-hint and ad-free buttons are found again as the parents of their price
		// labels, entries 2 and 3 of buyButtons.
		shop.goUnlimitBtn = shop.labPrices[2].transform.parent.gameObject;
		shop.goAdFreeBtn = shop.labPrices[3].transform.parent.gameObject;
		shop.goUnlimitMask = Mark(shop.gameObject, "UnlimitMask", false);
		shop.goAdFreeMask = Mark(shop.gameObject, "AdFreeMask", false);
		shop.goRestoreBtn = Button(shop.gameObject, "4_Restore_Btn", shop.OnClickBtn);
		Button(shop.gameObject, "4_Close_Btn", shop.OnClickBtn);
		grp.ui_ShhopPopup = shop;

		// Settings: each Off button covers its On button.
		SettingPopup setting = Popup(ui, "SettingPopup", out tween).AddComponent<SettingPopup>();
		setting.tweenOpen = tween;
		OnFinish(tween, setting.OnFinishScale);
		foreach (string name in new[] { "4_Close_Btn", "5_SoundOn_Btn", "5_NotiOn_Btn", "10_Lang_Btn" })
			Button(setting.gameObject, name, setting.OnClickBtn);
		// The Off buttons are separate objects that go to the same handler as the On buttons.
		setting.goSoundOffBtn = Button(setting.gameObject, "7_SoundOff_Btn", setting.OnClickBtn);
		setting.goNotiOffBtn = Button(setting.gameObject, "7_NotiOff_Btn", setting.OnClickBtn);
		setting.sprLangFlag = Add<UISprite>(setting.gameObject, "LangFlag");
		grp.ui_SettingPopup = setting;

		// Achievements
		AchivePopup achive = Popup(ui, "AchivePopup", out tween).AddComponent<AchivePopup>();
		achive.tweenOpen = tween;
		OnFinish(tween, achive.OnFinishScale);
		foreach (string name in new[] { "4_Close_Btn", "7_Ahcive_Btn", "7_Ranking_Btn" })
			Button(achive.gameObject, name, achive.OnClickBtn);
		grp.ui_AchivePopup = achive;

		// More
		MorePopup more = Popup(ui, "MorePopup", out tween).AddComponent<MorePopup>();
		more.tweenOpen = tween;
		OnFinish(tween, more.OnFinishScale);
		Button(more.gameObject, "4_Close_Btn", more.OnClickBtn);
		grp.ui_MorePoup = more;

		// Statistics: the last clear-count label holds the total.
		StatisticPopup stat = Popup(ui, "StatisticPopup", out tween).AddComponent<StatisticPopup>();
		stat.tweenOpen = tween;
		OnFinish(tween, stat.OnFinishScale);
		stat.labTotalPoint = Label(stat.gameObject, "TotalPoint");
		// The clear-count array has one more slot than there are levels. The last slot holds
		// ClearCount_Total, while ClearTime has one label per level.
		stat.labClearCounts = new UILabel[ConstValue.Level_Count + 1];
		stat.labCleaTimes = new UILabel[ConstValue.Level_Count];
		for (int i = 0; i < ConstValue.Level_Count; i++)
		{
			stat.labClearCounts[i] = Label(stat.gameObject, "ClearCount_" + i);
			stat.labCleaTimes[i] = Label(stat.gameObject, "ClearTime_" + i);
		}
		stat.labClearCounts[ConstValue.Level_Count] = Label(stat.gameObject, "ClearCount_Total");
		Button(stat.gameObject, "4_Close_Btn", stat.OnClickBtn);
		Button(stat.gameObject, "5_Reset_Btn", stat.OnClickBtn);
		grp.ui_StatisticPopup = stat;

		// Help, with its sample board
		HelpPopup help = Popup(ui, "HelpPopup", out tween).AddComponent<HelpPopup>();
		help.tweenOpen = tween;
		OnFinish(tween, help.OnFinishScale);
		// A second board whose cells are named Help_0 to Help_80 under HelpBoard, so "Help_40"
		// finds a help cell and "Board/40" finds a game cell.
		help.blocks = Board(help.gameObject, "HelpBoard", "Help_");
		help.labDesc = Label(help.gameObject, "Desc");
		help.labPage = Label(help.gameObject, "Page");
		help.goPrevBtn = Button(help.gameObject, "5_Prev_Btn", help.OnClickBtn);
		help.goNextBtn = Button(help.gameObject, "5_Next_Btn", help.OnClickBtn);
		Button(help.gameObject, "4_Close_Btn", help.OnClickBtn);
		// HelpPopup gets the two colours that Highlight prints as 'H' and 'X'.
		help.color_line = HelpLine;
		help.color_cross = HelpCross;
		grp.ui_HelpPopup = help;

		// Common message, above the others
		CommonPopup common = Popup(ui, "CommonPopup", out tween).AddComponent<CommonPopup>();
		// CommonPopup and OpenCharPopup are the last two Panels entries, so while one is open it
		// is the top panel and takes the touches.
		common.tweenOpen = tween;
		OnFinish(tween, common.OnFinishScale);
		common.labTitle = Label(common.gameObject, "PopupTitle");
		common.labMessage = Label(common.gameObject, "Message");
		common.goBtn_OK = ButtonGroup(common, "OK_Grp", "5_Btn_Ok");
		common.goBtn_Cancel = ButtonGroup(common, "Cancel_Grp", "5_Btn_Cancel");
		// 5_Btn_Ok and 5_Btn_Cancel appear in two groups each. When both groups are active, Find
		// needs the group in the name, for example OK_Grp/5_Btn_Ok.
		common.goBtn_Yes_No = ButtonGroup(common, "YesNo_Grp", "5_Btn_Yes", "5_Btn_No");
		common.goBtn_OK_Cancel = ButtonGroup(common, "OkCancel_Grp", "5_Btn_Ok", "5_Btn_Cancel");
		common.goBtn_SelectGame = ButtonGroup(common, "Select_Grp", "5_Btn_Reset", "5_Btn_New");
		Button(common.gameObject, "4_Close_Btn", common.OnClickBtn);
		popups.popup_common = common;

		// Mascot unlocked
		OpenCharPopup openChar = Popup(ui, "OpenCharPopup", out tween).AddComponent<OpenCharPopup>();
		openChar.tweenOpen = tween;
		OnFinish(tween, openChar.OnFinishScale);
		openChar.goCharacters = Mascots(openChar.gameObject, "OpenChar_");
		Button(openChar.gameObject, "4_Close_Btn", openChar.OnClickBtn);
		Button(openChar.gameObject, "5_Btn_Ok", openChar.OnClickBtn);
		popups.popup_open_char = openChar;
	}

	/// <summary>
	/// Groups the named buttons under one child of the popup, every one wired to
	/// CommonPopup.OnClickBtn, and returns the group so the popup can switch it as a whole.
	/// </summary>
	static GameObject ButtonGroup(CommonPopup common, string name, params string[] buttons)
	{
		GameObject grp = Obj(common.gameObject, name);
		foreach (string button in buttons)
			Button(grp, button, common.OnClickBtn);
		return grp;
	}
}
