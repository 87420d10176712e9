/*
 * Holds one cell of a 9x9 number puzzle board: its fixed or entered digit, nine pencil-note marks,
 * a duplicate marker and the highlight behind it. Methods such as SelectedBlock, CheckDuplicate
 * and the SetHelp methods take the selected cell's index or position and compare it with this
 * cell's own. The cell's input methods (InputNumber, EraseNumber, UseHint, NoteNumber) change its
 * state and then call back into GameManager to re-check duplicates, reselect and record an action
 * through AddPlayAction. Notes travel as decimal patterns in which the ones digit is note 1, the
 * tens digit note 2, and so on. InitBlock or SetHelpNumber must run first, because they set the
 * row, column and area indexes that every comparison uses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class Blocks : MonoBehaviour {

	public UILabel labNumber;
	public UISprite sprBg;
	public GameObject[] goNotes;

	public BlockColor colors;
	public NumberColor numberColor;

	public GameObject goDuplicate;
	public TweenAlpha TA_Effect;

	public GameObject goUniqueNote;

	/// <summary>
	/// Set once QuickMemo has run for this cell, so later QuickMemo calls do nothing until the flag
	/// is set back to false from outside.
	/// </summary>
	[HideInInspector] public bool bCheckQuickMeno = false;

	/// <summary>
	/// Position derived from the flat index 0-80: row = index / 9, column = index % 9, and area is
	/// the 3x3 box numbered left to right, top to bottom; index 40 gives row 4, column 4, area
	/// (4/3)*3 + 4/3 = 4.
	/// </summary>
	int m_iIndex;
	int m_iRowIndex;
	int m_iColumnIndex;
	int m_iAreaIndex;

	public bool m_bFixed = false;
	/// <summary>
	/// For a fixed cell this is the shown digit; InitBlock also stores num here for a cell that is
	/// not fixed.
	/// </summary>
	int m_iFixNumber = 0; // 고정값
	int m_iCheckNumber = 0; // 유저가 입력한 값

	/// <summary>
	/// True only on the cell with the last board index during the finishing effect, so only that
	/// cell's OnFinishEffect calls ClearLevel.
	/// </summary>
	bool m_bIsFinishEffect = false;

	/// <summary>
	/// Indexes of other cells in the same row, column or area that hold this cell's digit; a
	/// non-empty list shows the duplicate marker.
	/// </summary>
	private List<int> mDuplicateList = new List<int>();
	/// <summary>
	/// One flag per note; created by ResetNoteGrp or SetHelpNumber because its size comes from
	/// goNotes.
	/// </summary>
	private bool[] m_bIsNote;

	private BlockState blockState;

	/// <summary>
	/// Any num above zero makes the cell fixed and shows it; zero gives an empty editable cell
	/// whose stored answer is also zero.
	/// </summary>
	public void SetHelpNumber(int index, int num)
	{
		m_iIndex = index;
		m_iRowIndex = m_iIndex / 9;
		m_iColumnIndex = m_iIndex % 9;
		m_iAreaIndex = (m_iRowIndex / 3) * 3 + (m_iColumnIndex / 3);
		m_iFixNumber = num;
		m_bFixed = num > 0;
		if (m_bFixed)
		{
			m_iCheckNumber = m_iFixNumber;
			blockState = BlockState.IDLE;
		}
		else
		{
			m_iCheckNumber = 0;
			blockState = BlockState.EMPTY;
		}
			
		this.labNumber.text = m_iCheckNumber.ToString();
		this.labNumber.gameObject.SetActive(m_bFixed);

		this.SetNumberColor();
			
		// 노트 숨김
		for (int i = 0; i < goNotes.Length; i++)
		{
			this.goNotes[i].SetActive(false);
		}

		sprBg.color = colors.color_empty;
		this.sprBg.gameObject.SetActive(false);
		this.goDuplicate.SetActive(false);

		// Note
		if (m_bIsNote == null)
		{
			m_bIsNote = new bool[goNotes.Length];
		}

		for (int i = 0; i < goNotes.Length; i++)
		{
			m_bIsNote[i] = false;
			this.goNotes[i].SetActive(false);
		}
	}

	/// <summary>
	/// Each SetHelp method paints the background with the given colour only when this cell matches
	/// the given row, column, area or exact index; cells that don't match keep their current
	/// background.
	/// </summary>
	public void SetHelpRow(int rowIndex, Color color)
	{
		if (rowIndex == m_iRowIndex)
		{
			sprBg.color = color;
			sprBg.gameObject.SetActive(true);
		}
	}

	public void SetHelpCol(int colIndex, Color color)
	{
		if (colIndex == m_iColumnIndex)
		{
			sprBg.color = color;
			sprBg.gameObject.SetActive(true);
		}
	}

	public void SetHelpArea(int areaIndex, Color color)
	{
		if (areaIndex == m_iAreaIndex)
		{
			sprBg.color = color;
			sprBg.gameObject.SetActive(true);
		}
	}

	public void SetHelpCross(int crossIndex, Color color)
	{
		if (crossIndex == m_iIndex)
		{
			sprBg.color = color;
			sprBg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Applies a note pattern only to a cell with no digit; e.g. 101 turns on notes 1 and 3 and
	/// turns the rest off. Nothing is recorded through AddPlayAction.
	/// </summary>
	public void HelpQuickMemo(int memoNumber)
	{
		if (m_iCheckNumber > 0 || memoNumber == 0)
		{
			return;
		}

		int num = memoNumber;

		for (int i = 0; i < 9; ++i)
		{
			this.goNotes[i].SetActive((num % 10) == 1);
			m_bIsNote[i] = goNotes[i].activeSelf;
			num = num / 10;
		}
	}

	/// <summary>
	/// Keeps the index and fixed flag: fixed cells show their digit again, others are emptied, and
	/// notes, duplicate links, highlight and the unique-note marker are cleared.
	/// </summary>
	public void ResetBlock()
	{
		ResetNoteGrp();
		mDuplicateList.Clear();

		if (m_bFixed)
		{
			m_iCheckNumber = m_iFixNumber;
			blockState = BlockState.IDLE;
		}
		else
		{
			m_iCheckNumber = 0;
			blockState = BlockState.EMPTY;
		}

		this.labNumber.text = m_iCheckNumber.ToString();
		this.labNumber.gameObject.SetActive(m_bFixed);

		this.SetNumberColor();

		// 노트 숨김
		for (int i = 0; i < goNotes.Length; i++)
		{
			this.goNotes[i].SetActive(false);
		}

		sprBg.color = colors.color_empty;
		this.sprBg.gameObject.SetActive(false);
		this.goDuplicate.SetActive(false);

        ClearUniqueNote();
	}

	/// DB 저장 데이터로 블락 초기화
	public void InitBlock(int index, int num, bool isFixed)
	{
		// Unlike SetHelpNumber, fixed-ness comes from isFixed, so a non-fixed cell keeps num as
		// its stored answer while showing nothing.
		ResetNoteGrp();
		mDuplicateList.Clear();

		m_iIndex = index;
		m_iRowIndex = m_iIndex / 9;
		m_iColumnIndex = m_iIndex % 9;
		m_iAreaIndex = (m_iRowIndex / 3) * 3 + (m_iColumnIndex / 3);

		m_iFixNumber = num;
		m_bFixed = isFixed;
		if (m_bFixed)
		{
			m_iCheckNumber = m_iFixNumber;
			blockState = BlockState.IDLE;
		}
		else
		{
			m_iCheckNumber = 0;
			blockState = BlockState.EMPTY;
		}

		this.labNumber.text = m_iCheckNumber.ToString();
		this.labNumber.gameObject.SetActive(m_bFixed);

		this.SetNumberColor();

		// 노트 숨김
		for (int i = 0; i < goNotes.Length; i++)
		{
			this.goNotes[i].SetActive(false);
		}

		sprBg.color = colors.color_empty;
		this.sprBg.gameObject.SetActive(false);
		this.goDuplicate.SetActive(false);

        ClearUniqueNote();
	}

	/// <summary>
	/// Fixed digits always use fix_color; an entered digit uses focus_color only while this cell is
	/// in the SELECT state.
	/// </summary>
	private void SetNumberColor()
	{
		if (m_bFixed)
		{
			this.labNumber.color = numberColor.fix_color;
		}
		else
		{
			if (blockState == BlockState.SELECT)
			{
				this.labNumber.color = numberColor.focus_color;
			}
			else
			{
				this.labNumber.color = numberColor.idle_color;
			}
		}
	}

	/// <summary>
	/// NGUI press callback: selects this cell through GameManager and passes its current digit,
	/// which SelectedBlock uses to highlight matching digits.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			GameManager.Instance.SelectBlock(m_iIndex, m_iCheckNumber);
			SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Select);
		}
	}
	/// <summary>
	/// A double tap calls GameManager.ChangeMode and plays the note sound.
	/// </summary>
	void OnDoubleClick()
	{
		GameManager.Instance.ChangeMode();
		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Note);
	}
	void OnSelect(bool selected)
	{
	}
	void OnScroll(float delta)
	{
	}
	void OnDragStart()
	{
	}
	void OnDrag(Vector2 delta)
	{
	}
	/// <summary>
	/// Dragging across cells selects each one the pointer passes over.
	/// </summary>
	void OnDragOver()
	{
		GameManager.Instance.SelectBlock(m_iIndex, m_iCheckNumber);
	}

	/// <summary>
	/// Only FOCUS, SELECT and SAMENUMBER cells are reset to IDLE with the background hidden; EMPTY
	/// and IDLE cells are left as they are.
	/// </summary>
	public void FocusOff()
	{
		if (blockState == BlockState.FOCUS ||
			blockState == BlockState.SELECT ||
			blockState == BlockState.SAMENUMBER)
		{
			blockState = BlockState.IDLE;
			sprBg.color = colors.color_empty;
			sprBg.gameObject.SetActive(false);

			this.SetNumberColor();
		}
	}

	private bool IsSameLineOrArea(int rowIndex, int colIndex, int areaIndex)
	{
		return rowIndex == m_iRowIndex || colIndex == m_iColumnIndex || areaIndex == m_iAreaIndex;
	}

	/// 블럭 선택
	public void SelectedBlock(int selIndex, int selNum,
								int rowIndex, int colIndex, int areaIndex)
	{
		// The first matching case wins: the selected cell itself, then another cell showing the
		// same non-zero digit, then cells sharing its row, column or area. A cell matching none
		// keeps its state and colour.
		if (m_iIndex == selIndex)
		{
			blockState = BlockState.SELECT;
			sprBg.color = colors.color_selected;
			sprBg.gameObject.SetActive(true);

			this.SetNumberColor();
		}
		else if (m_iCheckNumber != 0 && selNum == m_iCheckNumber)
		{
			blockState = BlockState.SAMENUMBER;
			sprBg.color = colors.color_number;
			sprBg.gameObject.SetActive(true);

			this.SetNumberColor();
		}
		else if(IsSameLineOrArea(rowIndex, colIndex, areaIndex))
		{
			blockState = BlockState.FOCUS;
			sprBg.color = colors.color_focus;
			sprBg.gameObject.SetActive(true);

			this.SetNumberColor();
		}
	}
	
	/// <summary>
	/// Placing a non-zero digit also wipes any notes and records their old pattern with action code
	/// 11.
	/// </summary>
	private void SetNumber()
	{
		this.labNumber.text = m_iCheckNumber.ToString();

		if (m_iCheckNumber == 0)
		{
			this.labNumber.gameObject.SetActive(false);
		}
		else
		{
			this.labNumber.gameObject.SetActive(true);
			// 노트 삭제
			int befor = this.BeforeNote();
			if (befor > 0)
			{
				ResetNoteGrp();
				GameManager.Instance.AddPlayAction(11, m_iIndex, m_iCheckNumber, befor);
			}
		}

		this.SetNumberColor();
	}

	/// 지우기
	public void EraseNumber()
	{
		// With a digit present, clears it and re-runs the duplicate check with 0, which removes
		// this cell from its neighbours' duplicate lists, then reselects and records the old
		// digit; with no digit, clears the notes instead.
		if (m_bFixed)
		{
			return;
		}
		// 숫자 있을 경우
		if (!m_bFixed)
		{
			if (m_iCheckNumber > 0)
			{
				int beforeNumber = m_iCheckNumber;

				m_iCheckNumber = 0;
				this.SetNumber();
				GameManager.Instance.CheckDuplicate(m_iCheckNumber);
				this.goDuplicate.SetActive(mDuplicateList.Count > 0);
				GameManager.Instance.UpdateNumberBtn();
				GameManager.Instance.SelectBlock(m_iIndex, m_iCheckNumber);
				GameManager.Instance.AddPlayAction(2, m_iIndex, m_iCheckNumber, beforeNumber);
			}
			else
			{
				// 노트 삭제
				int befor = this.BeforeNote();
				if (befor > 0)
				{
					ResetNoteGrp();
					GameManager.Instance.AddPlayAction(5, m_iIndex, m_iCheckNumber, befor);
				}
			}
		}
	}

    /// 숫자 입력
	public void InputNumber(int num)
    {
		// Fixed cells ignore input.
		if (m_bFixed)
		{
			return;
		}

		int beforeNumber = m_iCheckNumber;
		// 같은 번호 입력시
		if (num == m_iCheckNumber)
		{
			// Entering the digit already in the cell toggles it off, e.g. pressing 5 on a 5 leaves
			// the cell empty.
			m_iCheckNumber = 0;
		}
		else
		{
			m_iCheckNumber = num;
		}

		// SetNumber runs before the duplicate check so neighbours compare against the new value.
		this.SetNumber();
		// 중복체크
		GameManager.Instance.CheckDuplicate(m_iCheckNumber);
		this.goDuplicate.SetActive(mDuplicateList.Count > 0);
		GameManager.Instance.SelectBlock(m_iIndex, m_iCheckNumber);
		GameManager.Instance.AddPlayAction(1, m_iIndex, m_iCheckNumber, beforeNumber);

        ClearUniqueNote();
    }

	/// <summary>
	/// Follows the same duplicate, reselect and record steps as InputNumber, but never toggles the
	/// digit off and leaves the unique-note marker as it is.
	/// </summary>
	public void UseHint()
	{
		if (m_bFixed)
		{
			return;
		}

		int beforeNumber = m_iCheckNumber;

		// For a cell that isn't fixed, m_iFixNumber is expected to hold the answer digit, so
		// the hint copies it in.
		m_iCheckNumber = m_iFixNumber;
		this.SetNumber();

		// 중복체크
		GameManager.Instance.CheckDuplicate(m_iCheckNumber);
		this.goDuplicate.SetActive(mDuplicateList.Count > 0);
		GameManager.Instance.SelectBlock(m_iIndex, m_iCheckNumber);
		GameManager.Instance.AddPlayAction(1, m_iIndex, m_iCheckNumber, beforeNumber);
	}

	/// 중복 체크
	public void SetDuplicatList(int selIndex, bool bAdd)
	{
		// Adding an index already present, or removing one that is absent, does nothing, so the
		// list never holds repeats.
		int index = mDuplicateList.FindIndex(x => x == selIndex);
		// 추가
		if (bAdd && index < 0)
		{
			mDuplicateList.Add(selIndex);
		}
		// 삭제
		else if(!bAdd && index >= 0)
		{
			mDuplicateList.RemoveAt(index);
		}
	}

	/// <summary>
	/// For the cell that just changed: if this cell shares its row, column or area and is not that
	/// cell, its note for selNum is removed, and the changed index is added to or removed from this
	/// cell's list depending on whether this cell shows the same digit. Returns true only on a
	/// clash; selNum 0 always removes the link.
	/// </summary>
	public bool CheckDuplicate(int selIndex, int selNum,
								int rowIndex, int colIndex, int areaIndex)
	{
		bool bRst = false;

		// 같은 라인이면
		if (this.IsSameLineOrArea(rowIndex, colIndex, areaIndex) && selIndex != m_iIndex)
		{
			if (selNum > 0)
			{
				// 노트에 있으면 삭제
				int iNum = selNum - 1;
				// selNum is 1-9, so the note index is one less.
				if (m_bIsNote[iNum])
				{
					m_bIsNote[iNum] = false;
					goNotes[iNum].SetActive(false);
					GameManager.Instance.AddPlayAction(10, m_iIndex, selNum, 0);
				}

				// 입력값이 있으면
				if (m_iCheckNumber == selNum)
				{
					this.SetDuplicatList(selIndex, true);
					bRst = true;
					GameManager.Instance.SetDuplicateSelectBlock(m_iIndex, true);
				}
				else
				{
					this.SetDuplicatList(selIndex, false);
					GameManager.Instance.SetDuplicateSelectBlock(m_iIndex, false);
				}
			}
			else
			{
				this.SetDuplicatList(selIndex, false);
				GameManager.Instance.SetDuplicateSelectBlock(m_iIndex, false);
			}
		}

		this.goDuplicate.SetActive(mDuplicateList.Count > 0);

		return bRst;
	}

	/// 게임 완료시 이펙트
	public void OnFinishEffect()
	{
		if (m_bIsFinishEffect)
		{
			GameManager.Instance.ClearLevel();
		}
	}

	/// <summary>
	/// Returns at once unless GameManager.m_bEndInit is set. With bFinish, the cell is
	/// unhighlighted, and only the cell with the last board index marks itself to finish the level.
	/// </summary>
	public void ShowEndEff(int order, bool bFinish)
	{
		if (GameManager.Instance.m_bEndInit == false)
		{
			return;
		}

		m_bIsFinishEffect = false;
		if (bFinish)
		{
			// 선택 해제
			FocusOff();
			// 마지막으로 이펙트가 완료 됐을시
			if (m_iIndex == GameManager.Instance.blocks.Length - 1)
			{
				m_bIsFinishEffect = true;
			}
		}

		// Staggers the fade by order, e.g. order 12 starts after 1.2 s.
		float fDelay = order * 0.1f;

		TA_Effect.ResetToBeginning();
		TA_Effect.delay = fDelay;
		TA_Effect.PlayForward();
	}

	/// 입력한 숫자 반환
	public int GetNumber()
	{
		return m_iCheckNumber;
	}

	/// 원래 숫자
	public int GetFixNumber()
	{
		return m_iFixNumber;
	}

	public int GetDuplicateCount()
	{
		return mDuplicateList.Count;
	}

	/// 받아쓰기 초기화
	public void ResetNoteGrp()
	{
		// Also creates the flag array on first use, which the other note methods rely on.
		if (m_bIsNote == null)
		{
			m_bIsNote = new bool[goNotes.Length];
		}

		for (int i = 0; i < goNotes.Length; i++)
		{
			m_bIsNote[i] = false;
			this.goNotes[i].SetActive(false);
		}
	}

	/// 받아쓰기
	public void NoteNumber(int num)
	{
		// A value of 10 or more replaces the whole note set as a pattern; a single digit 1-9
		// toggles just that note and records code 3 when it turns on, 4 when off.
		if (m_bFixed)
		{
			return;
		}

		if (!m_bFixed)
		{
			// 전체 변경(행렬 메모)
			if (num >= 10)
			{
				int delNum = num;
				for (int i = 0; i < 9; ++i)
				{
					goNotes[i].SetActive((delNum % 10) == 1);
					m_bIsNote[i] = goNotes[i].activeSelf;
					delNum = delNum / 10;
				}

				GameManager.Instance.AddPlayAction(3, m_iIndex, num, BeforeNote());
			}
			else
			{
				int iNum = num - 1;
				m_bIsNote[iNum] = !(m_bIsNote[iNum]) ;
				this.goNotes[iNum].SetActive(m_bIsNote[iNum]);

				GameManager.Instance.AddPlayAction(m_bIsNote[iNum] ? 3 : 4
					, m_iIndex, num, 0);
			}
		}
	}

	/// <summary>
	/// Reads the old pattern before overwriting it with num, so the recorded action carries both;
	/// num 0 clears every note.
	/// </summary>
	public void QuickNoteNumber(int num, int actionNum)
	{
		if (m_bFixed)
		{
			return;
		}

		if (!m_bFixed)
		{
			int befor = this.BeforeNote();

			// 전체 변경(행렬 메모)
			int delNum = num;
			for (int i = 0; i < 9; ++i)
			{
				goNotes[i].SetActive((delNum % 10) == 1);
				m_bIsNote[i] = goNotes[i].activeSelf;
				delNum = delNum / 10;
			}

			GameManager.Instance.AddPlayAction(actionNum, m_iIndex, num, befor);
		}
	}

	/// <summary>
	/// Sets one note directly for undo; nothing is recorded.
	/// </summary>
	public void UndoNote(int num, bool bOn)
	{
		int iNum = num - 1;
		m_bIsNote[iNum] = bOn;
		this.goNotes[iNum].SetActive(m_bIsNote[iNum]);
	}

	/// <summary>
	/// Ends with the notes matching beforeNum, e.g. 11 shows notes 1 and 2.
	/// </summary>
	public void UndoQuickNote(int num, int beforeNum)
	{
		// 원자료
		int delNum = num;
		for (int i = 0; i < 9; ++i)
		{
			goNotes[i].SetActive((delNum % 10) != 1);
			m_bIsNote[i] = goNotes[i].activeSelf;
			delNum = delNum / 10;
		}

		// 수정된자료
		delNum = beforeNum;
		for (int i = 0; i < 9; ++i)
		{
			goNotes[i].SetActive((delNum % 10) == 1);
			m_bIsNote[i] = goNotes[i].activeSelf;
			delNum = delNum / 10;
		}
	}

	/// <summary>
	/// Encodes the notes as the pattern the other methods decode, walking from the highest note
	/// down and shifting left each step; with notes 1 and 3 on, the result goes 1, then 10, then
	/// 101.
	/// </summary>
	private int BeforeNote()
	{
		int result = 0;
		int seg = 0;
		for (int i = m_bIsNote.Length-1; i >= 0; --i)
		{
			if (m_bIsNote[i])
			{
				result = seg + 1;
			}
			else
			{
				result = seg;
			}

			seg = result * 10;
		}

		return result;
	}

	//숫자 받아쓰기
	public void QuickMemo(bool saveAction)
	{
		// Fills notes from GameManager's candidate pattern for this position. The flag is set
		// before the early returns, so fixed cells and cells with a digit also count as done; a
		// cell with a digit has its notes cleared when saveAction is true.
		if (bCheckQuickMeno == false)
		{
			bCheckQuickMeno = true;

			if (m_bFixed)
			{
				return;
			}

			// 숫자가 있으면 노트 초기화
			if (m_iCheckNumber > 0)
			{
				if (saveAction)
					this.QuickNoteNumber(0, saveAction ? 6 : 12);
				return;
			}

			int quickNumber = GameManager.Instance.GetQuickMemoNumber(m_iIndex, m_iRowIndex, m_iColumnIndex, m_iAreaIndex);
			if (quickNumber > 0)
			{
				this.QuickNoteNumber(quickNumber, saveAction ? 6 : 12);
			}
		}
    }

    private void ClearUniqueNote()
    {
        this.goUniqueNote.SetActive(false);
    }

    /// <summary>
    /// Returns the digit 1-9 that can be shown as the cell's single candidate, or -1, and shows or
    /// hides the marker to match. One note always qualifies; with several, the first noted digit
    /// that CheckNoteUnique accepts for this position wins; no notes gives -1.
    /// </summary>
    public int CheckUniqueNote()
    {
        bool bUnique = false;
        int iCount = 0;
        int iNote = -1;

        for (int i = 0; i < this.m_bIsNote.Length; ++i)
        {
            if (m_bIsNote[i])
            {
                iCount++;
                iNote = i;
            }
        }

        // 노트가 1개일 경우
        if (iCount == 1)
        {
            bUnique = true;
        }
        // 노트가 여러개일 경우
        else if(iCount > 1)
        {
            for (int i = 0; i < this.m_bIsNote.Length; ++i)
            {
                // 노트가 있는 값 체크
                if (m_bIsNote[i])
                {
                    iCount++;
                    if (GameManager.Instance.CheckNoteUnique(m_iIndex, m_iRowIndex, m_iColumnIndex, m_iAreaIndex, i))
                    {
                        bUnique = true;
                        iNote = i;
                        break;
                    }
                }
            }
        }

        if (bUnique)
        {
            this.goUniqueNote.SetActive(true);
            return iNote + 1;
        }
        else
        {
            this.goUniqueNote.SetActive(false);
        }
        return -1;
    }

    /// <summary>
    /// Each CheckIsNote method takes a zero-based note index and reports whether this cell has that
    /// note and lies in the given row, column or area respectively; the other position arguments
    /// are ignored.
    /// </summary>
    public bool CheckIsNoteRow(int num, int rowIndex, int colIndex, int areaIndex)
    {
        if(rowIndex == m_iRowIndex)
        {
            if (m_bIsNote[num])
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckIsNoteColumn(int num, int rowIndex, int colIndex, int areaIndex)
    {
        if (colIndex == m_iColumnIndex)
        {
            if (m_bIsNote[num])
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckIsNoteArea(int num, int rowIndex, int colIndex, int areaIndex)
    {
        if (areaIndex == m_iAreaIndex)
        {
            if (m_bIsNote[num])
            {
                return true;
            }
        }

        return false;
    }

    public bool IsDuplicateBlock()
	{
		return mDuplicateList.Count > 0;
	}
}
