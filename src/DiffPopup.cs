/*
 * Popup for choosing the puzzle difficulty. OpenPopup reads the current difficulty, colors the
 * labels, places the selection marker and the focus, then plays a vertical scale tween. Difficulty
 * buttons move only the focus, 0..4. Change applies it, asking first through a yes/no popup when a
 * game is in progress. Applying saves lastDifficulty, resets play data, refreshes the popup and
 * notifies GameManager. Closing shrinks the popup, and OnFinishScale deactivates it afterwards.
 */
using UnityEngine;

public class DiffPopup : MonoBehaviour 
{
    public UILabel[]    labDifficultyName;
    public GameObject   goFocus;
    public GameObject   goSelecteGrp;

    private int         m_iFocusNum         = 0;
    /// <summary>
    /// Direction of the last tween started; OnFinishScale closes the popup only after a shrinking
    /// tween.
    /// </summary>
    private bool        bIsOpenAni          = false;

    /// <summary>
    /// True while a tween runs; CheckBackKey does not start a new tween during that time.
    /// </summary>
    private bool        m_bPlayingTween     = false;

    public TweenScale   tweenOpen;
    public Color        color_selected;
    public Color        color_normal;

    private int         m_iCurrentDifficulty;

    /// <summary>
    /// Set by the most recent Awake.
    /// </summary>
    static public DiffPopup instance;

    void Awake()
    {
        instance = this;
    }

    #region ---------- PRIVATE FUNCTION ----------

    public void OpenPopup()
    {
        SetInfo();

        PlayOpenTween( true );
        gameObject.SetActive( true );
    }

    void PlayOpenTween( bool bIsOpen )
    {
        m_bPlayingTween     = true;
        // Opening grows Y from 0.1 to 1 in 0.15 s, and closing runs the reverse.
        tweenOpen.duration  = 0.15f;
        if( bIsOpen == true )
        {
            tweenOpen.from = new Vector3( 1f, 0.1f, 1f );
            tweenOpen.to   = new Vector3( 1f, 1f, 1f );
        }
        else
        {
            tweenOpen.from = new Vector3( 1f, 1f, 1f );
            tweenOpen.to   = new Vector3( 1f, 0.1f, 1f );
        }
        bIsOpenAni          = bIsOpen;

        // Rewound before it is enabled, so each call replays from the new from value.
        tweenOpen.ResetToBeginning();
        tweenOpen.enabled   = true;
    }

    void SetInfo()
    {
        // The running game's difficulty, or lastDifficulty when no game exists.
        m_iCurrentDifficulty = DataManager.Instance.GetPlayingDifficulty();

        for( int i = 0; i < labDifficultyName.Length; i++ )
        {
            if( i == m_iCurrentDifficulty )
            {
                labDifficultyName[i].color = color_selected;
                // Marker and focus take the position of the label's parent, not of the label.
                goSelecteGrp.transform.localPosition = labDifficultyName[i].transform.parent.localPosition;
            }
            else
            {
                labDifficultyName[i].color = color_normal;
            }
        }

        SetFocus( m_iCurrentDifficulty );
    }

    public void ClosePopup()
    {
        gameObject.SetActive( false );
    }
     
    void SetFocus( int num )
    {
        m_iFocusNum = num;
        // num must be a valid index into labDifficultyName.
        goFocus.transform.localPosition = labDifficultyName[m_iFocusNum].transform.parent.localPosition;
    }


    void ChangeDifficulty()
    {
        DataManager.Instance.userInfoData.lastDifficulty = m_iFocusNum;
        DataManager.Instance.SaveUserInfo();

        // lastDifficulty is saved first so the play data rebuilt by ResetPlayData takes the new
        // difficulty, and SetInfo then reads it back.
        DataManager.Instance.ResetPlayData();

        SetInfo();
        GameManager.Instance.ChangeDifficulty();
    }

    void ClickChange()
    {
        // Does nothing when the focus is already the current difficulty.
        if( m_iCurrentDifficulty != m_iFocusNum )
        {
            if( DataManager.Instance.IsExistPlayData() == true )
            {
                PopupManager.Instance.ShowCommonPopup( "MSG_CHANGE_DIFF", PopupManager.ButtonType.YESNO, new PopupManager.OnPopupReturn( OnReturnPopup ) );
            }
            else
            {
                ChangeDifficulty();
            }
        }
    }

    public void OnReturnPopup( bool bYes )
    {
        if( bYes == true )
        {
            ChangeDifficulty();
        }
    }

    #endregion

    public void OnClickBtn( GameObject go )
    {
        switch( go.name )
        {
            // Close only starts the shrinking tween; deactivation happens in OnFinishScale.
            case "4_Close_Btn"  : PlayOpenTween( false );    break;
            case "5_Change_Btn" : ClickChange();             break;

            case "10_DIFF_0_Btn": SetFocus( 0 ); break;
            case "10_DIFF_1_Btn": SetFocus( 1 ); break;
            case "10_DIFF_2_Btn": SetFocus( 2 ); break;
            case "10_DIFF_3_Btn": SetFocus( 3 ); break;
            case "10_DIFF_4_Btn": SetFocus( 4 ); break;
        }
    }

    /// <summary>
    /// Deactivates only when the tween that ended was a closing one, then clears the busy flag
    /// either way.
    /// </summary>
    public void OnFinishScale()
    {
        if( bIsOpenAni == false )
        {
            ClosePopup();
        }

        m_bPlayingTween = false;
    }

    /// <summary>
    /// Returns true whenever the popup is active, so the back press is consumed even while a tween
    /// is running.
    /// </summary>
    public bool CheckBackKey()
    {
        if( gameObject.activeSelf == true )
        {
            if( m_bPlayingTween == false )
            {
                PlayOpenTween( false );
            }

            return true;
        }

        return false;
    }
}
