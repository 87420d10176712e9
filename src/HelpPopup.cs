/*
 * Shows a six-page rules tutorial on an 81-cell sample board. Each page change refills every cell
 * from SAMPLE, then adds that page's highlight: the row, the column, the box, all three plus the
 * crossing cell, or pencil-mark candidates. It then updates the description, the "n/6" counter and
 * the arrow buttons. OnEnable always restarts at page 0.
 */
using UnityEngine;

/// <summary>
/// Shows the rules page by page on its own sample board.
/// </summary>
public class HelpPopup : UI_PoupupBase
{
    public Blocks[] blocks;             // 예시 보드 81칸
    public UILabel labDesc;
    public UILabel labPage;
    public GameObject goPrevBtn;
    public GameObject goNextBtn;
    public Color color_line;
    public Color color_cross;

    private const int PAGE_COUNT = 6;
    // 예시 문제, 0은 빈칸 (가운데 40번 칸이 빈칸)
    private const string SAMPLE = "000007090376009025000540603402030081600000340500014709760900000941000030800000916";
    private int m_iPage = 0;

    private void OnEnable()
    {
        SetPage(0);
    }

    private void SetPage(int page)
    {
        m_iPage = page;

        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i].SetHelpNumber(i, SAMPLE[i] - '0');

            switch (page)
            {
                // Cell 40 sits in row 4 and column 4, so the 4 passed on pages 1 to 4 picks the
                // centre cell's row, column and box.
                case 1: blocks[i].SetHelpRow(4, color_line); break;
                case 2: blocks[i].SetHelpCol(4, color_line); break;
                case 3: blocks[i].SetHelpArea(4, color_line); break;
                case 4:
                    blocks[i].SetHelpRow(4, color_line);
                    blocks[i].SetHelpCol(4, color_line);
                    blocks[i].SetHelpArea(4, color_line);
                    blocks[i].SetHelpCross(40, color_cross);
                    break;
                case 5: blocks[i].HelpQuickMemo(GetMemoNumber(i)); break;
            }
        }

        labDesc.text = FunnyLocalize.GetString("HELP_" + page);
        labPage.text = (page + 1) + "/" + PAGE_COUNT;
        goPrevBtn.SetActive(page > 0);
        goNextBtn.SetActive(page < PAGE_COUNT - 1);
    }

    /// <summary>
    /// The digits the sample's row, column and box leave free.
    /// </summary>
    private int GetMemoNumber(int index)
    {
        // Box test example for index 40: rows 3 to 5 give i/27 == 1 and columns 3 to 5 give
        // (i%9)/3 == 1. Each empty peer marks bUsed[0], so slots 1 to 9 hold only the digits that
        // are present.
        int row = index / 9;
        int col = index % 9;
        bool[] bUsed = new bool[10];
        for (int i = 0; i < SAMPLE.Length; i++)
        {
            if (i / 9 == row || i % 9 == col || (i / 27 == row / 3 && (i % 9) / 3 == col / 3))
                bUsed[SAMPLE[i] - '0'] = true;
        }
        return GameManager.PackFreeNumber(bUsed);
    }

    public void OnClickBtn(GameObject go)
    {
        switch(go.name)
        {
            case "4_Close_Btn":
                PlayOpenTween(false);
                break;
            case "5_Prev_Btn":
                // The button is also hidden at the ends, but this bound keeps m_iPage within 0 to
                // 5.
                if (m_iPage > 0)
                    SetPage(m_iPage - 1);
                break;
            case "5_Next_Btn":
                if (m_iPage < PAGE_COUNT - 1)
                    SetPage(m_iPage + 1);
                break;
        }
    }
}
