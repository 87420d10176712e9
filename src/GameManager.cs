/*
 * Runs a Sudoku session on GameScene. Start loads saved settings, user info and any game in
 * progress, then shows the title. Button names reach OnClickBtn and go to screen changes, board
 * input, popups or purchases. Board changes go through the Blocks cells, are recorded into
 * playData.undoList by AddPlayAction and saved; LoadGame replays that list to restore a game.
 * m_eState decides what pausing and the back key do, m_bApplyAction keeps replay and undo from
 * being recorded, and m_bEndInit stops input and the clock once the board is complete.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Joins the board, the panels, the popups and the managers of GameScene.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other components can reach it from their Start onward. Only the last
	/// GameManager to wake is kept.
	/// </summary>
	public static GameManager Instance;

	public Blocks[]         blocks;             // 81칸, index = row*9+col

	public UI_GRP           ui_grp;
	public RESULT_GRP       result_grp;
	public PAUSE_GRP        pause_grp;

	public GameObject       goTitle;
	public GameObject       goGame;
	public GameObject[]     goCharacters;       // 타이틀 캐릭터
	public GameObject[]     goNumberBtns;       // 1~9 버튼
	public GameObject       goNoteMode;

	public UILabel          labTime;
	public UILabel          labDifficulty;
	public UILabel          labHintCount;

	/// <summary>
	/// Becomes true when every cell matches its solution, and false again when a game is made or
	/// loaded. While it is true, input, undo, quick memo, pause and the clock are all blocked.
	/// </summary>
	[HideInInspector] public bool m_bEndInit = false;

	private GAME_STATE      m_eState            = GAME_STATE.NONE;
	private bool            m_bApplyAction      = false;    // undo, 복구 중에는 기록하지 않음
	private int             m_iGameDifficulty   = -1;       // 진행 중인 게임의 난이도, 없으면 -1
	private int             m_iOpenChar         = -1;       // 이번 클리어로 열린 캐릭터
	private bool            m_bFirstGame        = false;
	private string          m_strLangKey;
	private System.Random   m_Random            = new System.Random();

	// 난이도별로 지우는 칸 수
	private int[]           m_iRemoveCount      = { 36, 42, 47, 51, 55 };

	public static long UtcNowMilliseconds
	{
		get { return ADManager.NowMilliseconds; }
	}

	private DataManager Data
	{
		get { return DataManager.Instance; }
	}

	void Awake()
	{
		// Set in Awake rather than Start, so other objects' Start methods already find it.
		Instance = this;
	}

	void Start()
	{
		DataManager data = Data;
		data.LoadSettingData();
		SoundManager.Instance.SetSoundOnOff(data.settingData.bSoundOn);
		// A false result from LoadUserInfo marks a first run, and ShowGame uses that to open help
		// once.
		m_bFirstGame = (data.LoadUserInfo() == false);
		data.LoadPlayData();

		AppAnalytics.Instance.InitAnalytics(data.userInfoData.UID);
		AppAnalytics.Instance.RegistLocalNotification();

		ADManager.Instance.InitAD();
		ADManager.Instance.SetADFree(data.userInfoData.bAdFree);
		ADManager.Instance.ShowBanner();

		SocialManager.Instance.ConnectGameCenter();
		IAPManager.Instance.InitIAP();

		// 진행 중인 게임 복구
		if (data.IsExistPlayData())
			LoadGame();

		// ChangeChar runs before ShowTitle, so the title shows the saved character from its first
		// frame.
		ChangeChar();
		ShowTitle();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			CheckBackKey();

		// 언어가 바뀌면 난이도 이름도 다시
		if (m_strLangKey != FunnyLocalize.GetLangKey())
		{
			// Polled every frame. The difficulty name is re-read only when the language key
			// changes, so a language switch relabels it without a restart.
			m_strLangKey = FunnyLocalize.GetLangKey();
			SetDifficultyLabel();
		}

		if (m_eState == GAME_STATE.PLAY && m_bEndInit == false)
		{
			// Adds each frame's time in whole milliseconds, only in PLAY and before the board is
			// complete; a 0.05 s frame adds 50. Sub-millisecond parts of each frame are dropped.
			Data.playData.playingTime += (long)(Time.deltaTime * 1000f);
			labTime.text = GetTimeStr(Data.playData.playingTime);
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Saving only happens when a state other than NONE is set, that is, once Start has shown a
		// screen.
		if (pause && m_eState != GAME_STATE.NONE)
			Data.SavePlayData();
	}

	#region ---------- SCREEN ----------

	void ShowTitle()
	{
		m_eState = GAME_STATE.TITLE;
		goGame.SetActive(false);
		pause_grp.root.SetActive(false);
		result_grp.root.SetActive(false);
		goTitle.SetActive(true);

		SetDifficultyLabel();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Lobby);
	}

	void ShowGame()
	{
		PlayData playData = Data.playData;

		m_eState = GAME_STATE.PLAY;
		goTitle.SetActive(false);
		pause_grp.root.SetActive(false);
		result_grp.root.SetActive(false);
		goGame.SetActive(true);

		SetDifficultyLabel();
		SetHintLabel();
		labTime.text = GetTimeStr(playData.playingTime);
		goNoteMode.SetActive(playData.mode == SolveMode.NOTE);
		// Restores the highlight of the saved selected cell, using that cell's current number.
		SelectBlock(playData.selectedIndex, blocks[playData.selectedIndex].GetNumber());

		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Start);

		// 첫 게임에는 도움말
		if (m_bFirstGame)
		{
			// The flag is cleared before help opens, so help shows on the first game only. Passing
			// true keeps the back key from closing it.
			m_bFirstGame = false;
			OpenHelpPopup(true);
		}
	}

	void ShowResult(int difficulty, int score, bool bNewBest, long playTime)
	{
		UserInfo userInfo = Data.userInfoData;

		m_eState = GAME_STATE.RESULT;
		result_grp.labDifficultyName.text = GetDifficultyName(difficulty);
		result_grp.labScore.text = score.ToString();
		result_grp.labBestScore.text = Data.GetRecordData(difficulty).bestScore.ToString();
		result_grp.goNewBest.SetActive(bNewBest);
		result_grp.labTotalPoint.text = userInfo.totalPoint.ToString();
		result_grp.labPlayTime.text = GetTimeStr(playTime);
		result_grp.labStartBtnName.text = FunnyLocalize.GetString("NEW_GAME");

		// 마지막 캐릭터까지 열렸으면 가득 찬 게이지
		float ratio = Data.GetExpRatio();
		// A negative ratio is shown as a full gauge.
		result_grp.ExpGauge.value = ratio < 0f ? 1f : ratio;

		for (int i = 0; i < result_grp.goCharacters.Length; i++)
			result_grp.goCharacters[i].SetActive(i == userInfo.selecteChar);

		result_grp.root.SetActive(true);
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Result);
	}

	void SetDifficultyLabel()
	{
		labDifficulty.text = GetDifficultyName(Data.GetPlayingDifficulty());
	}

	void SetHintLabel()
	{
		UserInfo userInfo = Data.userInfoData;
		// Unlimited hints show "∞" in place of the count.
		labHintCount.text = userInfo.bUnLimitHint ? "∞" : userInfo.hintCount.ToString();
	}

	string GetDifficultyName(int difficulty)
	{
		return FunnyLocalize.GetString("DIFF_" + difficulty);
	}

	/// <summary>
	/// mm:ss, or h:mm:ss past an hour.
	/// </summary>
	public string GetTimeStr(long ms)
	{
		// For example, 3725000 ms is 3725 s, which prints "1:02:05"; 125000 ms prints "02:05".
		long sec = ms / 1000;
		if (sec >= 3600)
			return string.Format("{0}:{1:00}:{2:00}", sec / 3600, (sec / 60) % 60, sec % 60);

		return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
	}

	#endregion

	#region ---------- GAME ----------

	void StartGame()
	{
		// Continues a saved game if one exists, otherwise makes a new one at the last chosen
		// difficulty.
		if (Data.IsExistPlayData() == false)
			MakeNewGame();

		ShowGame();
	}

	void MakeNewGame()
	{
		DataManager data = Data;
		int difficulty = data.userInfoData.lastDifficulty;

		// ResetPlayData runs first, so the new puzzle's fields are set on fresh play data.
		data.ResetPlayData();

		SudokuTile[] tiles = MakePuzzle(difficulty);
		for (int i = 0; i < blocks.Length; i++)
			blocks[i].InitBlock(i, tiles[i].number, tiles[i].bRemove == false);
		data.SaveBlockData(blocks);

		data.playData.mode = SolveMode.INPUT;
		data.playData.difficulty = difficulty;
		data.playData.playingTime = 0;
		data.SavePlayData();

		// Marks a game as started, so a later GiveUpGame records it as a loss.
		m_iGameDifficulty = difficulty;
		m_bEndInit = false;
		UpdateNumberBtn();

		AppAnalytics.Instance.SendEvent("game_start", "difficulty", difficulty.ToString());
	}

	/// <summary>
	/// Puts the saved puzzle back and replays its recorded actions.
	/// </summary>
	void LoadGame()
	{
		DataManager data = Data;
		// Kept aside because each replayed action calls SelectBlock, which overwrites
		// selectedIndex.
		int selectedIndex = data.playData.selectedIndex;

		for (int i = 0; i < blocks.Length; i++)
			blocks[i].InitBlock(i, data.playBlockData.number[i], data.playBlockData.bFixed[i]);

		// Replay goes through the same cell methods as play. The flag keeps AddPlayAction from
		// appending the list to itself.
		m_bApplyAction = true;
		foreach (PalyActionData action in data.playData.undoList)
			RedoAction(action);
		m_bApplyAction = false;

		data.playData.selectedIndex = selectedIndex;
		m_iGameDifficulty = data.playData.difficulty;
		m_bEndInit = false;
		UpdateNumberBtn();
		// Unique-note marks are worked out once, after the whole replay has finished.
		CheckUniqueNote();
	}

	// 진행 중인 게임을 버리면 패배로 기록
	void GiveUpGame()
	{
		// Only a game marked as started counts as a loss, recorded with its time and a score of 0.
		// The field is then reset, so the same game cannot be recorded twice.
		if (m_iGameDifficulty >= 0)
			Data.SetGameResult(m_iGameDifficulty, false, Data.playData.playingTime, 0);

		m_iGameDifficulty = -1;
	}

	void PauseGame()
	{
		// 완료 이펙트, 결과 화면에서는 일시정지 없음
		if (m_eState != GAME_STATE.PLAY || m_bEndInit)
			return;

		m_eState = GAME_STATE.PAUSE;
		// Saves on pause, so the game can be continued even if the app ends while paused.
		Data.SavePlayData();
		pause_grp.root.SetActive(true);
	}

	public void ResumeGame()
	{
		m_eState = GAME_STATE.PLAY;
		pause_grp.root.SetActive(false);
	}

	public void NewGame()
	{
		PopupManager.Instance.ShowSelectGamPopup(OnReturnSelectGame);
	}

	/// 0:닫기, 1:같은 문제 다시, 2:새 문제
	public void OnReturnSelectGame(int kind)
	{
		// kind 1 replays the same puzzle: the cells are reset, the undo history and clock are
		// cleared, and nothing is recorded as a loss.
		if (kind == 1)
		{
			PlayData playData = Data.playData;
			for (int i = 0; i < blocks.Length; i++)
				blocks[i].ResetBlock();

			playData.undoList.Clear();
			playData.playingTime = 0;
			Data.SavePlayData();

			UpdateNumberBtn();
			ShowGame();
		}
		else if (kind == 2)
		{
			// kind 2 records the current game as a loss before it is replaced.
			GiveUpGame();
			MakeNewGame();
			ShowGame();
		}
	}

	public void BackToTitle()
	{
		// 이어하기를 위해 저장
		Data.SavePlayData();
		ShowTitle();
	}

	public void ChangeDifficulty()
	{
		// DiffPopup이 난이도를 저장하고 플레이 데이터를 지운 뒤
		GiveUpGame();
		SetDifficultyLabel();

		// From the title, only the label changes. During play or pause, a new game at the new
		// difficulty replaces the old one.
		if (m_eState == GAME_STATE.PLAY || m_eState == GAME_STATE.PAUSE)
		{
			MakeNewGame();
			ShowGame();
		}
	}

	void NextGame()
	{
		MakeNewGame();
		ShowGame();
	}

	void CheckClear()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			// Any cell that is empty or differs from its solution ends the check early.
			if (blocks[i].GetNumber() != blocks[i].GetFixNumber())
				return;
		}

		// 완료: 대각선으로 퍼지는 이펙트가 마지막 칸에서 끝나면 ClearLevel
		m_bEndInit = true;
		Data.SavePlayData();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Allcorrect);

		// The effect step for cell i is i/9 + i%9, so the 17 diagonals run from step 0 at the top
		// left to step 16 at the bottom right; cell 40 is step 8.
		for (int i = 0; i < blocks.Length; i++)
			blocks[i].ShowEndEff(i / 9 + i % 9, true);
	}

	public void ClearLevel()
	{
		DataManager data = Data;
		int difficulty = data.playData.difficulty;
		long playTime = data.playData.playingTime;

		// 점수: 난이도마다 1000점, 30분 안에서 남은 초마다 (난이도+1)점
		int sec = (int)(playTime / 1000);
		// For example, difficulty 2 cleared in 600 s scores 3*1000 + (1800 - 600)*3 = 6600. Past
		// 30 minutes only the 3000 base remains.
		int score = (difficulty + 1) * 1000 + Mathf.Max(0, 1800 - sec) * (difficulty + 1);
		// Compared against the record before SetGameResult runs with this score.
		bool bNewBest = score > data.GetRecordData(difficulty).bestScore;
		int beforeChar = data.GetLastOpenChar();

		data.SetGameResult(difficulty, true, playTime, score);
		SocialManager.Instance.PostingScore(difficulty, score);
		AppAnalytics.Instance.SendEvent("game_clear", "difficulty", difficulty.ToString());
		// Comparing the last open character before and after SetGameResult finds a character that
		// this clear unlocked.
		m_iOpenChar = data.GetLastOpenChar() > beforeChar ? data.GetLastOpenChar() : -1;

		// Play data is cleared, so the title starts a new game next instead of continuing this
		// one.
		data.ResetPlayData();
		m_iGameDifficulty = -1;

		ShowResult(difficulty, score, bNewBest, playTime);
		ADManager.Instance.ShowInterstitialAd();
	}

	/// 결과 애니메이션 끝
	public void ShowOpenCharPopup()
	{
		// Shows the unlock popup once, then clears the index so a replay of the result animation
		// does not show it again.
		if (m_iOpenChar > 0)
		{
			PopupManager.Instance.ShowOpenCharPopup(m_iOpenChar);
			m_iOpenChar = -1;
		}
	}

	#endregion

	#region ---------- BOARD ----------

	public void SelectBlock(int index, int number)
	{
		int row = index / 9;
		int col = index % 9;
		// For example, index 40 gives row 4, column 4 and box 4, and index 23 gives row 2, column
		// 5 and box 1.
		int area = (row / 3) * 3 + (col / 3);

		for (int i = 0; i < blocks.Length; i++)
			blocks[i].FocusOff();

		for (int i = 0; i < blocks.Length; i++)
			blocks[i].SelectedBlock(index, number, row, col, area);

		Data.playData.selectedIndex = index;
	}

	public void ChangeMode()
	{
		PlayData playData = Data.playData;
		playData.mode = (playData.mode == SolveMode.NOTE) ? SolveMode.INPUT : SolveMode.NOTE;
		Data.SavePlayData();

		goNoteMode.SetActive(playData.mode == SolveMode.NOTE);
	}

	public void AddPlayAction(int type, int index, int number, int beforeNum)
	{
		// Replay and undo call the same cell methods as play, and this return keeps those calls
		// out of the history.
		if (m_bApplyAction)
			return;

		PalyActionData action = new PalyActionData();
		action.actionType = type;
		action.index = index;
		action.number = number;
		action.beforeNum = beforeNum;

		Data.playData.undoList.Add(action);
		// Saving after each recorded move keeps the stored history in step with the board.
		Data.SavePlayData();
	}

	/// 선택된 칸과 같은 줄의 중복 체크
	public void CheckDuplicate(int number)
	{
		int index = Data.playData.selectedIndex;
		int row = index / 9;
		int col = index % 9;
		int area = (row / 3) * 3 + (col / 3);

		for (int i = 0; i < blocks.Length; i++)
			blocks[i].CheckDuplicate(index, number, row, col, area);
	}

	public void SetDuplicateSelectBlock(int index, bool bAdd)
	{
		blocks[Data.playData.selectedIndex].SetDuplicatList(index, bAdd);
	}

	/// 9개가 모두 놓인 숫자는 버튼을 숨긴다
	public void UpdateNumberBtn()
	{
		// counts[0] collects empty cells and is ignored. Button i stands for digit i + 1 and hides
		// once that digit has been placed 9 times.
		int[] counts = new int[10];
		for (int i = 0; i < blocks.Length; i++)
			counts[blocks[i].GetNumber()]++;

		for (int i = 0; i < goNumberBtns.Length; i++)
			goNumberBtns[i].SetActive(counts[i + 1] < 9);
	}

	/// <summary>
	/// The digits that the row, column and box leave free, packed as Blocks packs notes.
	/// </summary>
	public int GetQuickMemoNumber(int index, int row, int col, int area)
	{
		DataManager data = Data;
		bool[] bUsed = new bool[10];
		for (int i = 0; i < 9; i++)
		{
			// Row, column and box cells come from DataManager's index tables. Empty cells only
			// mark bUsed[0], which PackFreeNumber ignores.
			bUsed[blocks[data.row_index[row, i]].GetNumber()] = true;
			bUsed[blocks[data.column_index[col, i]].GetNumber()] = true;
			bUsed[blocks[data.area_index[area, i]].GetNumber()] = true;
		}
		return PackFreeNumber(bUsed);
	}

	/// <summary>
	/// Digits 1 to 9 not used, packed as Blocks packs notes: digit d adds 10^(d-1).
	/// </summary>
	public static int PackFreeNumber(bool[] bUsed)
	{
		// For example, with 4 and 8 free the result is 10^3 + 10^7 = 10001000.
		int result = 0;
		int digit = 1;
		for (int num = 1; num <= 9; num++)
		{
			if (bUsed[num] == false)
				result += digit;
			digit *= 10;
		}
		return result;
	}

	/// <summary>
	/// True when no other cell of the row, or of the column, or of the box holds the note.
	/// </summary>
	public bool CheckNoteUnique(int index, int row, int col, int area, int note)
	{
		bool bRow = true;
		bool bCol = true;
		bool bArea = true;

		for (int i = 0; i < blocks.Length; i++)
		{
			if (i == index)
				continue;

			if (blocks[i].CheckIsNoteRow(note, row, col, area))
				bRow = false;
			if (blocks[i].CheckIsNoteColumn(note, row, col, area))
				bCol = false;
			if (blocks[i].CheckIsNoteArea(note, row, col, area))
				bArea = false;
		}

		// Being the only holder of the note in any one of the three units is enough.
		return bRow || bCol || bArea;
	}

	void CheckUniqueNote()
	{
		for (int i = 0; i < blocks.Length; i++)
			blocks[i].CheckUniqueNote();
	}

	void ClickNumber(int num)
	{
		PlayData playData = Data.playData;
		Blocks block = blocks[playData.selectedIndex];
		// Fixed cells and a completed board take no input.
		if (m_bEndInit || block.m_bFixed)
			return;

		if (playData.mode == SolveMode.NOTE)
		{
			// Notes go only into empty cells.
			if (block.GetNumber() > 0)
				return;

			playData.bUseNote = true;
			block.NoteNumber(num);
			SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Note);
		}
		else
		{
			block.InputNumber(num);
			if (block.GetNumber() > 0)
			{
				bool bCorrect = block.GetNumber() == block.GetFixNumber();
				SoundManager.Instance.PlayEffect(bCorrect ? SoundManager.Sound_ID.Correct : SoundManager.Sound_ID.Incorrect);
			}
			UpdateNumberBtn();
		}

		// CheckClear comes last, after unique notes are refreshed. In note mode it finds nothing
		// new, because a note leaves the cell's number unchanged.
		CheckUniqueNote();
		CheckClear();
	}

	void EraseNumber()
	{
		PlayData playData = Data.playData;
		Blocks block = blocks[playData.selectedIndex];
		if (m_bEndInit || block.m_bFixed)
			return;

		playData.bUseErase = true;
		block.EraseNumber();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Erase);

		UpdateNumberBtn();
		CheckUniqueNote();
	}

	void UseHint()
	{
		DataManager data = Data;
		Blocks block = blocks[data.playData.selectedIndex];
		// No hint is given for fixed cells or for cells that are already correct, so none is
		// spent.
		if (m_bEndInit || block.m_bFixed || block.GetNumber() == block.GetFixNumber())
			return;

		UserInfo userInfo = data.userInfoData;
		// With no hints left, a yes on the popup opens the shop through OnReturnNoHint.
		if (userInfo.bUnLimitHint == false && userInfo.hintCount <= 0)
		{
			PopupManager.Instance.ShowCommonPopup("MSG_NO_HINT", PopupManager.ButtonType.YESNO, OnReturnNoHint);
			return;
		}

		data.playData.bUseHint = true;
		data.playData.useItemCount++;
		block.UseHint();

		if (userInfo.bUnLimitHint == false)
		{
			// The count drops only after the hint has been placed, and user info is saved at once.
			userInfo.hintCount--;
			data.SaveUserInfo();
		}

		SetHintLabel();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Hint1);
		UpdateNumberBtn();
		CheckUniqueNote();
		CheckClear();
	}

	public void OnReturnNoHint(bool bYes)
	{
		if (bYes)
			ui_grp.ui_ShhopPopup.OpenPopup();
	}

	public void GetHintByAD(int count)
	{
		Data.GetHint(count);
		SetHintLabel();
	}

	void QuickMemo()
	{
		if (m_bEndInit)
			return;

		Data.playData.bUseNote = true;
		// The flag is cleared on every cell before any QuickMemo call, so the two loops must stay
		// separate.
		for (int i = 0; i < blocks.Length; i++)
			blocks[i].bCheckQuickMeno = false;

		for (int i = 0; i < blocks.Length; i++)
			blocks[i].QuickMemo(true);

		CheckUniqueNote();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Note);
	}

	/// <summary>
	/// Reverts the last move; the side effects recorded before it (10, 11) go with it, and a quick
	/// memo, a run of 6 recorded cell by cell, goes as one.
	/// </summary>
	void UndoAction()
	{
		PlayData playData = Data.playData;
		List<PalyActionData> undoList = playData.undoList;
		if (m_bEndInit || undoList.Count == 0)
			return;

		m_bApplyAction = true;
		PalyActionData last = PopAction(undoList);
		// The history is popped first, while m_bApplyAction blocks recording, so reverting adds
		// nothing back to it.
		RevertAction(last);

		if (last.actionType == 6)
		{
			// A quick-memo run comes off while each earlier entry is also type 6 with a lower
			// index. A run recorded in ascending cell order therefore comes off as one, and an
			// older run ending at a higher index stops it.
			while (undoList.Count > 0 && undoList[undoList.Count - 1].actionType == 6 && undoList[undoList.Count - 1].index < last.index)
			{
				last = PopAction(undoList);
				RevertAction(last);
			}
		}
		else
		{
			// For any other move, the type 10 and 11 entries just before it come off too.
			while (undoList.Count > 0 && (undoList[undoList.Count - 1].actionType == 10 || undoList[undoList.Count - 1].actionType == 11))
				RevertAction(PopAction(undoList));
		}
		m_bApplyAction = false;

		playData.bUseUndo = true;
		// bUseUndo is set and the shortened history is saved.
		Data.SavePlayData();

		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Undo);
		UpdateNumberBtn();
		CheckUniqueNote();
	}

	PalyActionData PopAction(List<PalyActionData> undoList)
	{
		PalyActionData action = undoList[undoList.Count - 1];
		undoList.RemoveAt(undoList.Count - 1);
		return action;
	}

	void RevertAction(PalyActionData action)
	{
		Blocks block = blocks[action.index];
		switch (action.actionType)
		{
			// 숫자 입력, 지우기: 이전 숫자로
			case 1:
			case 2:
				SelectBlock(action.index, block.GetNumber());
				// beforeNum 3 puts 3 back. beforeNum 0 passes action.number to InputNumber again.
				block.InputNumber(action.beforeNum == 0 ? action.number : action.beforeNum);
				break;
			case 3:
				block.UndoNote(action.number, false);
				break;
			case 4:
			case 10:
				block.UndoNote(action.number, true);
				break;
			// 노트 전체: 이전 노트로
			case 5:
			case 6:
			case 11:
			case 12:
				block.UndoQuickNote(action.number, action.beforeNum);
				break;
		}
	}

	// 10, 11은 뒤따르는 행동이 다시 만든다
	void RedoAction(PalyActionData action)
	{
		Blocks block = blocks[action.index];
		// Each replayed action first selects its own cell, which is why LoadGame restores
		// selectedIndex after the loop.
		SelectBlock(action.index, block.GetNumber());
		switch (action.actionType)
		{
			case 1:
				block.InputNumber(action.number == 0 ? action.beforeNum : action.number);
				break;
			case 2:
			case 5:
				block.EraseNumber();
				break;
			case 3:
			case 4:
				block.NoteNumber(action.number);
				break;
			case 6:
			case 12:
				block.QuickNoteNumber(action.number, action.actionType);
				break;
		}
	}

	#endregion

	#region ---------- PUZZLE ----------

	/// <summary>
	/// A full random solution, then cells removed in random order while the puzzle keeps exactly
	/// one solution.
	/// </summary>
	SudokuTile[] MakePuzzle(int difficulty)
	{
		// m_iRemoveCount has 5 entries, so difficulty must be 0 to 4; level 0 removes 36 cells and
		// level 4 removes 55.
		int removeTarget = m_iRemoveCount[difficulty];
		while (true)
		{
			CheckBlock[] cells = MakeCheckBlocks(null);
			// Solving an empty grid with limit 1 and shuffled candidates leaves one random full
			// solution in cells.
			SolveBlocks(cells, 1, true);

			SudokuTile[] tiles = new SudokuTile[cells.Length];
			for (int i = 0; i < cells.Length; i++)
				tiles[i] = new SudokuTile(cells[i].number, false);

			int[] order = new int[tiles.Length];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Shuffle(order);

			int removeCount = 0;
			for (int i = 0; i < order.Length && removeCount < removeTarget; i++)
			{
				tiles[order[i]].bRemove = true;
				// Limit 2 stops at a second solution. Only a count of exactly 1 keeps the removal;
				// otherwise the number goes back.
				if (SolveBlocks(MakeCheckBlocks(tiles), 2, false) == 1)
					removeCount++;
				else
					tiles[order[i]].bRemove = false;
			}

			// If the shuffled order runs out before the target is reached, the loop starts again
			// with a new solution.
			if (removeCount == removeTarget)
				return tiles;
		}
	}

	CheckBlock[] MakeCheckBlocks(SudokuTile[] tiles)
	{
		CheckBlock[] cells = new CheckBlock[81];
		for (int i = 0; i < cells.Length; i++)
		{
			CheckBlock cell = new CheckBlock();
			cell.rIndex = i / 9;
			cell.cIndex = i % 9;
			cell.aIndex = (cell.rIndex / 3) * 3 + (cell.cIndex / 3);
			cell.isFill = tiles != null && tiles[i].bRemove == false;
			cell.number = cell.isFill ? tiles[i].number : 0;
			cell.possNum = new List<int>();
			cells[i] = cell;
		}
		return cells;
	}

	/// <summary>
	/// Fills the empty cells, fewest candidates first, and counts the solutions up to limit; the
	/// cells keep the solution that reached it.
	/// </summary>
	int SolveBlocks(CheckBlock[] cells, int limit, bool bRandom)
	{
		CheckBlock target = null;
		foreach (CheckBlock cell in cells)
		{
			if (cell.isFill)
				continue;

			SetPossNum(cells, cell);
			// Picks the empty cell with the fewest candidates. A cell with none makes its branch
			// return 0 without trying any number.
			if (target == null || cell.possNum.Count < target.possNum.Count)
				target = cell;
		}
		if (target == null)
			return 1;

		int[] nums = target.possNum.ToArray();
		if (bRandom)
			Shuffle(nums);

		int count = 0;
		foreach (int num in nums)
		{
			target.number = num;
			target.isFill = true;
			// limit - count is what is still allowed. With limit 2 and one solution found, the
			// next branch stops at its first solution.
			count += SolveBlocks(cells, limit - count, bRandom);
			if (count >= limit)
				return count;

			// The branch is undone, so the next candidate starts from the same grid.
			target.isFill = false;
			target.number = 0;
		}
		return count;
	}

	void SetPossNum(CheckBlock[] cells, CheckBlock cell)
	{
		DataManager data = Data;
		bool[] bUsed = new bool[10];
		for (int i = 0; i < 9; i++)
		{
			// The cell itself is scanned too, but it is empty, so it only marks bUsed[0].
			bUsed[cells[data.row_index[cell.rIndex, i]].number] = true;
			bUsed[cells[data.column_index[cell.cIndex, i]].number] = true;
			bUsed[cells[data.area_index[cell.aIndex, i]].number] = true;
		}

		cell.possNum.Clear();
		for (int num = 1; num <= 9; num++)
		{
			if (bUsed[num] == false)
				cell.possNum.Add(num);
		}
	}

	void Shuffle(int[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			// Fisher–Yates: j is drawn from 0..i, so every order of the array is equally likely.
			int j = m_Random.Next(i + 1);
			int temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}

	#endregion

	#region ---------- POPUP ----------

	public void OpenDifficultyPopup()
	{
		ui_grp.ui_DifficultyPopup.OpenPopup();
	}

	public void OpenSettingPopup()
	{
		ui_grp.ui_SettingPopup.OpenPopup();
	}

	/// 첫 게임에서는 뒤로가기로 닫히지 않는다
	public void OpenHelpPopup(bool bFirst)
	{
		// Set before OpenPopup, so the popup already holds the flag when it opens.
		ui_grp.ui_HelpPopup.m_bMaskBackKey = bFirst;
		ui_grp.ui_HelpPopup.OpenPopup();
	}

	public void ChangeChar()
	{
		int selected = Data.userInfoData.selecteChar;
		for (int i = 0; i < goCharacters.Length; i++)
			goCharacters[i].SetActive(i == selected);
	}

	public void ShowAchivement()
	{
		// Connects to the game centre first and shows the view only on success.
		SocialManager.Instance.ConnectGameCenter((bool success) => {
			if (success)
				SocialManager.Instance.ShowAchivement();
		});
	}

	public void ShowLeaderboard()
	{
		SocialManager.Instance.ConnectGameCenter((bool success) => {
			if (success)
				SocialManager.Instance.ShowLeaderboard();
		});
	}

	public void BuyItem(IAPManager.PID_KIND kind)
	{
		IAPManager.Instance.BuyProduct(kind, OnReturnBuy);
	}

	public void RestorePurchase()
	{
		IAPManager.Instance.RestorePurchase(OnReturnRestore);
	}

	public void OnReturnBuy(bool bSuccess, IAPManager.PID_KIND kind)
	{
		if (bSuccess == false)
		{
			PopupManager.Instance.ShowCommonPopup("MSG_BUY_FAIL", PopupManager.ButtonType.OK);
			return;
		}

		GiveItem(kind);
		// The purchase event is sent only after the item has been given.
		AppAnalytics.Instance.AdbrixPurchase((int)kind);
	}

	public void OnReturnRestore(bool bSuccess, IAPManager.PID_KIND kind)
	{
		if (bSuccess)
			GiveItem(kind);
	}

	void GiveItem(IAPManager.PID_KIND kind)
	{
		DataManager data = Data;
		switch (kind)
		{
			case IAPManager.PID_KIND.PID_hint_5:
				data.GetHint(5);
				break;
			case IAPManager.PID_KIND.PID_hint_15:
				data.GetHint(15);
				break;
			case IAPManager.PID_KIND.PID_hint_Unlimit:
				data.userInfoData.bUnLimitHint = true;
				data.SaveUserInfo();
				break;
			case IAPManager.PID_KIND.PID_no_ads:
				data.userInfoData.bAdFree = true;
				data.SaveUserInfo();
				ADManager.Instance.SetADFree(true);
				break;
		}

		// Refreshed after every grant, so the shop and the hint label match the new user info.
		ui_grp.ui_ShhopPopup.SetUnlimitBtn();
		ui_grp.ui_ShhopPopup.SetAdFreeBtn();
		SetHintLabel();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Buy);
	}

	void CheckBackKey()
	{
		// PopupManager gets the first claim. Each UI popup is then asked in turn, and the first
		// one that handles the key stops the rest.
		if (PopupManager.Instance.CheckBackKey())
			return;

		if (ui_grp.ui_HelpPopup.CheckBackKey() || ui_grp.ui_ShhopPopup.CheckBackKey() ||
			ui_grp.ui_SettingPopup.CheckBackKey() || ui_grp.ui_DifficultyPopup.CheckBackKey() ||
			ui_grp.ui_CharPopup.CheckBackKey() || ui_grp.ui_AchivePopup.CheckBackKey() ||
			ui_grp.ui_StatisticPopup.CheckBackKey() || ui_grp.ui_MorePoup.CheckBackKey())
			return;

		// RESULT and NONE ignore the back key here.
		switch (m_eState)
		{
			case GAME_STATE.PLAY:
				PauseGame();
				break;
			case GAME_STATE.PAUSE:
				ResumeGame();
				break;
			case GAME_STATE.TITLE:
				PopupManager.Instance.ShowCommonPopup("MSG_QUIT", PopupManager.ButtonType.YESNO, OnReturnQuit);
				break;
		}
	}

	public void OnReturnQuit(bool bYes)
	{
		if (bYes)
			Application.Quit();
	}

	#endregion

	/// 버튼 이벤트
	public void OnClickBtn(GameObject go)
	{
		// Each case matches a name that Scenes gives a button. An unknown name does nothing.
		switch (go.name)
		{
			// 타이틀
			case "1_Start_Btn":         StartGame();                                break;
			case "1_Difficult_Btn":     OpenDifficultyPopup();                      break;
			case "1_Char_Btn":          ui_grp.ui_CharPopup.OpenPopup();            break;
			case "1_Shop_Btn":          ui_grp.ui_ShhopPopup.OpenPopup();           break;
			case "1_Setting_Btn":       OpenSettingPopup();                         break;
			case "1_Achive_Btn":        ui_grp.ui_AchivePopup.OpenPopup();          break;
			case "1_More_Btn":          ui_grp.ui_MorePoup.OpenPopup();             break;
			case "1_Statistic_Btn":     ui_grp.ui_StatisticPopup.OpenPopup();       break;
			case "1_Help_Btn":          OpenHelpPopup(false);                       break;

			// 게임
			case "2_Num_1_Btn":         ClickNumber(1);                             break;
			case "2_Num_2_Btn":         ClickNumber(2);                             break;
			case "2_Num_3_Btn":         ClickNumber(3);                             break;
			case "2_Num_4_Btn":         ClickNumber(4);                             break;
			case "2_Num_5_Btn":         ClickNumber(5);                             break;
			case "2_Num_6_Btn":         ClickNumber(6);                             break;
			case "2_Num_7_Btn":         ClickNumber(7);                             break;
			case "2_Num_8_Btn":         ClickNumber(8);                             break;
			case "2_Num_9_Btn":         ClickNumber(9);                             break;
			case "2_Note_Btn":
				ChangeMode();
				SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Note);
				break;
			case "2_Erase_Btn":         EraseNumber();                              break;
			case "2_Undo_Btn":          UndoAction();                               break;
			case "2_Hint_Btn":          UseHint();                                  break;
			case "2_QuickMemo_Btn":     QuickMemo();                                break;
			case "2_Pause_Btn":         PauseGame();                                break;

			// 결과
			case "6_Next_Btn":          NextGame();                                 break;
		}
	}
}
