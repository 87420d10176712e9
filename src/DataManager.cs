/*
 * Holds the player's state and stores it in PlayerPrefs: the profile with per-difficulty records,
 * the current game's play data and 81-cell board, and the settings. Each part is written with
 * BinaryFormatter as a Base64 string under its own key, "UINFO_DATA", "PLAY_DATA", "PLAY_BLOCK" or
 * "SETTING_DATA". When a key is empty, the loaders build defaults and save them. Every save of
 * user info recomputes the unlocked character index from totalPoint and the mOpenCharScore
 * thresholds. The row, column and area tables list the cell indices 0..80 of each row, column and
 * 3x3 box of a 9x9 grid.
 */
using System ;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Stats for one difficulty; times are whole seconds because SetGameResult divides playingTime by
/// 1000, and bestTime 0 means no win yet.
/// </summary>
[Serializable]	
public class RECORD_DATA
{
    public   int        winCount;
    public   int        loseCount;
    public   int        bestTime;
    public   bool       bWinLast;
    public   int        win_streak;
    public   int        best_streak;
    /// <summary>
    /// Truncated integer mean of winning times, updated step by step in SetGameResult.
    /// </summary>
    public   int        avearage_time;
    public   int        bestScore;
}

[Serializable]	
public class UserInfo
{
    public   string     UID;
    public   int        totalPoint;
    public   int        selecteChar;

    public   int        lastDifficulty;
    public   int        hintCount;
    public   bool       bUnLimitHint;           // 힌트 무한 유무
    public   bool       bAdFree;                // AD FREE 여부 

	public   RECORD_DATA[]	recordData;
}

[Serializable]	
public class PalyActionData 
{
    public   int        actionType;
    public   int        index;

    public   int        number;                 // 변경 된 숫자
    public   int        beforeNum;              // 이전 숫자
}

[Serializable]	
public class PlayBlockData 
{
    /// <summary>
    /// Both arrays have 81 entries when SaveBlockData creates them, one per cell in row_index
    /// order.
    /// </summary>
    public  int[]      number;              // 1~9의 숫자들
    public  bool[]     bFixed;              // 힌트나 정답의 경우에는 true
}

[Serializable]	
public class PlayData 
{
    public List<PalyActionData>  undoList;           // undo 리스트
    public int                   difficulty;

    public int                   testNumber;
    public int                   selectedIndex;      // 선택 중인 인덱스

    public long                  playingTime;        // 플레이 타임
    public int                   useItemCount;       // 사용 한 아이템 갯수

    public bool                  bUseHint;           // 힌트 사용 여부
    public bool                  bUseUndo;           // undo 사용 여부
    public bool                  bUseNote;           // 노트 사용 여부
    public bool                  bUseErase;          // 지우기 사용 여부

    /// <summary>
    /// SolveMode.NONE means no game in progress, as IsExistPlayData reads it.
    /// </summary>
    public SolveMode             mode;               // 진행 모드
}

[Serializable]	
public class SettingData
{
    public bool                 bSoundOn;
    public bool                 bNotificationOn;
}

public class DataManager : MonoSingleton<DataManager> 
{
    public UserInfo             userInfoData     = null;
    public PlayData             playData         = null;
    public PlayBlockData        playBlockData    = null;
    public SettingData          settingData      = null;

    /// <summary>
    /// Highest index in mOpenCharScore whose threshold totalPoint reaches; it is derived rather
    /// than stored, so SetOpenChar recomputes it after every load and save.
    /// </summary>
    private int                 m_iOpenCharIndex = 0;
    /// <summary>
    /// Ascending thresholds: index i counts as reached once totalPoint &gt;= mOpenCharScore[i], so
    /// index 0 is reached at 0 points.
    /// </summary>
    [NonSerialized]  public int[]  mOpenCharScore =  
    { 0, 5000, 23000, 74000, 180000, 310000, 490000, 800000, 1100000, 2200000 }; 

    /// <summary>
    /// row_index[r, c] is r * 9 + c, e.g. row 2, column 4 is cell 22.
    /// </summary>
    public int[,] row_index = 
    {
        { 0,  1,  2,  3,  4,  5,  6,  7,  8 },
        { 9, 10, 11, 12, 13, 14, 15, 16, 17 },

        {18, 19, 20, 21, 22, 23, 24, 25, 26 },
        {27, 28, 29, 30, 31, 32, 33, 34, 35 },

        {36, 37, 38, 39, 40, 41, 42, 43, 44 },
        {45, 46, 47, 48, 49, 50, 51, 52, 53 },

        {54, 55, 56, 57, 58, 59, 60, 61, 62 },
        {63, 64, 65, 66, 67, 68, 69, 70, 71 },

        {72, 73, 74, 75, 76, 77, 78, 79, 80 }
    };

    /// <summary>
    /// column_index[c, r] is r * 9 + c, so each row of this table walks down one column.
    /// </summary>
    public int[,] column_index = 
    {
        { 0,  9, 18, 27, 36, 45, 54, 63, 72},
        { 1, 10, 19, 28, 37, 46, 55, 64, 73},
        { 2, 11, 20, 29, 38, 47, 56, 65, 74},
            
        { 3, 12, 21, 30, 39, 48, 57, 66, 75},
        { 4, 13, 22, 31, 40, 49, 58, 67, 76},
        { 5, 14, 23, 32, 41, 50, 59, 68, 77},

        { 6, 15, 24, 33, 42, 51, 60, 69, 78},
        { 7, 16, 25, 34, 43, 52, 61, 70, 79},
        { 8, 17, 26, 35, 44, 53, 62, 71, 80},
    };

    /// <summary>
    /// Box b starts at row 3 * (b / 3) and column 3 * (b % 3); e.g. box 4 begins at cell 30, which
    /// is row 3, column 3.
    /// </summary>
    public int[,] area_index =
    {
        { 0,  1,  2,  9, 10, 11, 18, 19, 20},
        { 3,  4,  5, 12, 13, 14, 21, 22, 23},
        { 6,  7,  8, 15, 16, 17, 24, 25, 26},

        {27, 28, 29, 36, 37, 38, 45, 46, 47},
        {30, 31, 32, 39, 40, 41, 48, 49, 50},
        {33, 34, 35, 42, 43, 44, 51, 52, 53},

        {54, 55, 56, 63, 64, 65, 72, 73, 74},
        {57, 58, 59, 66, 67, 68, 75, 76, 77},
        {60, 61, 62, 69, 70, 71, 78, 79, 80},
    };
    /// <summary>
    /// Clears the three game references but not settingData; DontDestroyOnLoad keeps this singleton
    /// alive across scene loads.
    /// </summary>
    void Awake()
    {
        userInfoData    = null;
        playData        = null;
        playBlockData   = null;

        DontDestroyOnLoad( gameObject );
    }

    void SetOpenChar()
    {
        // Scans from the highest threshold down, so the first match is the highest one reached;
        // e.g. 80000 points stops at index 3 (74000). A negative total matches nothing and keeps
        // the previous index.
        for( int i = mOpenCharScore.Length-1; i >= 0; i-- )
        {
            if( userInfoData.totalPoint >= mOpenCharScore[i] )
            {
                m_iOpenCharIndex = i;
                break;
            }
        }
    }

    public int GetLastOpenChar()
    {
        return m_iOpenCharIndex;
    }

    public float GetExpRatio()
    {
        // Stays -1 when the last threshold is already reached and there is no next one.
        float       fRatio = -1;

        if( m_iOpenCharIndex < mOpenCharScore.Length-1 )
        {
            float fNext = mOpenCharScore[m_iOpenCharIndex+1];
            float fNo   = userInfoData.totalPoint - mOpenCharScore[m_iOpenCharIndex];

            // Example: index 3 with 80000 points gives fNo 80000 - 74000 = 6000 and fNext 180000,
            // for a ratio of about 0.033.
            fRatio  = fNo / fNext;
        }

        return fRatio;
    }

    public void MakeUserInfo()
	{
        userInfoData = new UserInfo();
        userInfoData.UID            = SystemInfo.deviceUniqueIdentifier;
        userInfoData.totalPoint     = 0;
        userInfoData.selecteChar    = 0;

        userInfoData.lastDifficulty = 0;
        // New profiles start with 3 hints.
        userInfoData.hintCount      = 3;
        userInfoData.bUnLimitHint   = false;
        userInfoData.bAdFree        = false;

		// recordData is indexed by difficulty, and the popup buttons use 0 to 4.
		userInfoData.recordData = new RECORD_DATA[ConstValue.Level_Count];
		for( int i = 0; i < ConstValue.Level_Count; i++ )
		{
            userInfoData.recordData[i] = new RECORD_DATA();

            userInfoData.recordData[i].winCount         = 0;
            userInfoData.recordData[i].loseCount        = 0;
            userInfoData.recordData[i].bestTime         = 0;
            userInfoData.recordData[i].bWinLast         = false;
            userInfoData.recordData[i].win_streak       = 0;
            userInfoData.recordData[i].best_streak      = 0;
            userInfoData.recordData[i].avearage_time    = 0;
            userInfoData.recordData[i].bestScore        = 0;
		}

        // Saved at once so the next LoadUserInfo finds the key and does not rebuild the profile.
        SaveUserInfo();
    }

    public bool LoadUserInfo()
    {
        // A missing key returns the null default, and null or empty both lead to a fresh profile
        // with a false result.
        string serializedData = PlayerPrefs.GetString( "UINFO_DATA", null );
        if( string.IsNullOrEmpty( serializedData ) == false )
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream( Convert.FromBase64String( serializedData ) );
            userInfoData = (UserInfo)bf.Deserialize( ms );

            SetOpenChar();

            return true;
        }
        else
        {
            MakeUserInfo();
            return false;
        }
    }

    public void SaveUserInfo()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize( ms, userInfoData );
        PlayerPrefs.SetString( "UINFO_DATA", Convert.ToBase64String( ms.GetBuffer() ) );

        SetOpenChar();
    }

    /// <summary>
    /// difficulty indexes recordData directly, so a value outside 0..Level_Count-1 throws before
    /// anything is saved.
    /// </summary>
    public void SetGameResult( int difficulty, bool isWin, long playingTime, int score )
    {
        if( isWin == true )
        {
		    // Milliseconds to whole seconds, truncated: 125,900 becomes 125.
		    int		playTime = (int)(playingTime/1000);

		    int		BestTime  = userInfoData.recordData[difficulty].bestTime;
            int     bestScore = userInfoData.recordData[difficulty].bestScore;
            // Rebuilds the total of earlier winning times from mean times count, in long to avoid
            // int overflow. Example: mean 100 over 2 wins gives 200; adding 125 gives 325; after
            // winCount becomes 3 the new mean is 108, truncated.
            long    avearage  = (long)userInfoData.recordData[difficulty].avearage_time * userInfoData.recordData[difficulty].winCount;
            avearage += playTime;

            userInfoData.recordData[difficulty].winCount++;
            // bestTime 0 stands for no win yet, so the first win always sets it.
            if( BestTime == 0 || playTime < BestTime )
			{
                userInfoData.recordData[difficulty].bestTime = playTime;
            }

            userInfoData.recordData[difficulty].avearage_time = (int)(avearage / userInfoData.recordData[difficulty].winCount);
            userInfoData.recordData[difficulty].win_streak++;

            if( userInfoData.recordData[difficulty].win_streak > userInfoData.recordData[difficulty].best_streak )
            {
                userInfoData.recordData[difficulty].best_streak = userInfoData.recordData[difficulty].win_streak;
            }

            userInfoData.recordData[difficulty].bWinLast = true;

            if( score > bestScore )
            {
                userInfoData.recordData[difficulty].bestScore = score;
            }

            // Only wins add to totalPoint, and the save below may move the unlocked character
            // index.
            userInfoData.totalPoint += score;
        }
        else
        {
            // A loss breaks the streak but keeps best_streak.
            userInfoData.recordData[difficulty].loseCount++;
            userInfoData.recordData[difficulty].win_streak = 0;
            userInfoData.recordData[difficulty].bWinLast = false;
        }

        SaveUserInfo();
    }

    /// <summary>
    /// Loads the board before the play data; returns true only when PLAY_DATA was stored, and
    /// otherwise NewPlayData builds and saves defaults.
    /// </summary>
    public bool LoadPlayData()
    {
        LoadBlockData();

        string serializedData = PlayerPrefs.GetString( "PLAY_DATA", null );
        if( string.IsNullOrEmpty( serializedData ) == false )
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream( Convert.FromBase64String( serializedData ) );
            playData = (PlayData)bf.Deserialize( ms );

            return true;
        }
        else
        {
            NewPlayData();
            return false;
        }
    }

    public void NewPlayData()
    {
        playData = new PlayData();
        playData.undoList = new List<PalyActionData>();
        playData.mode = SolveMode.NONE;

        // Before any profile is loaded, difficulty stays at its default of 0.
        if( userInfoData != null )
        {
            playData.difficulty = userInfoData.lastDifficulty;
        }

        playData.useItemCount          = 0;
        playData.bUseHint              = false;
        playData.bUseUndo              = false;
        playData.bUseNote              = false;
        playData.bUseErase             = false;

        SavePlayData();
    }

    public void SavePlayData()
    {
        // Makes sure a PLAY_BLOCK entry exists whenever PLAY_DATA is written; SaveBlockData(null)
        // stores the current board, or an empty 81-cell one.
        string       serializedBlock = PlayerPrefs.GetString( "PLAY_BLOCK", null );
        if( string.IsNullOrEmpty( serializedBlock ) == true )
        {
            SaveBlockData( null );
        }

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize( ms, playData );
        PlayerPrefs.SetString( "PLAY_DATA", Convert.ToBase64String( ms.GetBuffer() ) );
    }

    /// <summary>
    /// Drops both objects so NewPlayData builds and saves fresh play data. The stored PLAY_BLOCK
    /// entry is rewritten only when it is empty.
    /// </summary>
    public void ResetPlayData()
    {
        if( playBlockData != null )
        {
            playBlockData = null;
        }

        if( playData != null )
        {
            playData      = null;
        }

        if( playData == null )
        {
            NewPlayData();
        }
        else
        {
            playData.difficulty = userInfoData.lastDifficulty;
            playData.undoList.Clear();
            playData.mode = SolveMode.NONE;
            SavePlayData();
        }
    }

    /// <summary>
    /// Creates the 81-cell arrays the first time it runs; blocks may hold at most 81 entries, and
    /// null saves the arrays unchanged.
    /// </summary>
    public void SaveBlockData( Blocks[] blocks )
    {
        if( playBlockData == null )
        {
            playBlockData = new PlayBlockData();
            
            playBlockData.number    = new int[81];
            playBlockData.bFixed    = new bool[81];
        }

        if( blocks != null )
        {
            for( int i = 0; i < blocks.Length; i++ )
            {
                playBlockData.number[i]    = blocks[i].GetFixNumber();
                playBlockData.bFixed[i]    = blocks[i].m_bFixed;
            }
        }

        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize( ms, playBlockData );
        PlayerPrefs.SetString( "PLAY_BLOCK", Convert.ToBase64String( ms.GetBuffer() ) );
    }

    /// <summary>
    /// Leaves playBlockData unchanged when nothing is stored.
    /// </summary>
    public void LoadBlockData()
    {
        string serializedData = PlayerPrefs.GetString( "PLAY_BLOCK", null );
        if( string.IsNullOrEmpty( serializedData ) == false )
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream( Convert.FromBase64String( serializedData ) );
            playBlockData = (PlayBlockData)bf.Deserialize( ms );
        }
    }

    public bool IsExistPlayData()
    {
        if( playData == null || playData.mode == SolveMode.NONE )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Falls back to the profile's lastDifficulty when no game is in progress.
    /// </summary>
    public int GetPlayingDifficulty()
    {
        if( IsExistPlayData() == true )
        {
            return playData.difficulty;
        }

        return userInfoData.lastDifficulty;
    }

    public RECORD_DATA GetRecordData( int difficulty )
    {
        return userInfoData.recordData[difficulty];
    }

    public int GetWinCount( int difficulty )
    {
        int     winCount = 0;

        // -1 sums the wins over every difficulty.
        if( difficulty == -1 )
        {
            for( int i = 0; i < userInfoData.recordData.Length; i++ )
            {
                winCount += userInfoData.recordData[i].winCount;
            }
        }
        else
        {
            winCount = userInfoData.recordData[difficulty].winCount;
        }

        return winCount;
    }
    
    public GameObject AddPrefab( GameObject parent, string prefab )
    {
        // Loads the prefab by Resources path and adds an instance under parent with NGUITools.
        return NGUITools.AddChild( parent, Resources.Load( prefab ) as GameObject );
    }

	/// <summary>
	/// Deletes the user, play and board keys and clears those references; SETTING_DATA and
	/// settingData are kept.
	/// </summary>
	public void RemoveData()
	{
        PlayerPrefs.DeleteKey( "UINFO_DATA" );
        PlayerPrefs.DeleteKey( "PLAY_DATA" );
        PlayerPrefs.DeleteKey( "PLAY_BLOCK" );

        userInfoData  = null;
        playData      = null;
        playBlockData = null;
	}

    /// <summary>
    /// Clears points, the selected character and all records, but keeps UID, hints, flags and
    /// lastDifficulty. The save brings the unlocked index back to 0 before GameManager is told to
    /// change character.
    /// </summary>
    public void ResetRecordData()
    {
        userInfoData.totalPoint = 0;
        userInfoData.selecteChar= 0;

        for( int i = 0; i < ConstValue.Level_Count; i++ )
        {
            userInfoData.recordData[i] = new RECORD_DATA();

            userInfoData.recordData[i].winCount         = 0;
            userInfoData.recordData[i].loseCount        = 0;
            userInfoData.recordData[i].bestTime         = 0;
            userInfoData.recordData[i].bWinLast         = false;
            userInfoData.recordData[i].win_streak       = 0;
            userInfoData.recordData[i].best_streak      = 0;
            userInfoData.recordData[i].avearage_time    = 0;
            userInfoData.recordData[i].bestScore        = 0;
        }

        SaveUserInfo();
        GameManager.Instance.ChangeChar();
    }

    public void NewSettingData()
    {
        settingData             = new SettingData();
        settingData.bSoundOn    = true;
        settingData.bNotificationOn = true;

        SaveSettingData();
    }

    public bool LoadSettingData()
    {
        // Loads the board data before the settings.
        LoadBlockData();

        string serializedData = PlayerPrefs.GetString( "SETTING_DATA", null );
        if( string.IsNullOrEmpty( serializedData ) == false )
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream( Convert.FromBase64String( serializedData ) );
            settingData = (SettingData)bf.Deserialize( ms );

            return true;
        }
        else
        {
            NewSettingData();
            return false;
        }
    }

    public void SaveSettingData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();

        bf.Serialize( ms, settingData );
        PlayerPrefs.SetString( "SETTING_DATA", Convert.ToBase64String( ms.GetBuffer() ) );

        // Applies the sound setting right after storing it.
        SoundManager.Instance.SetSoundOnOff( settingData.bSoundOn );
    }

    /// <summary>
    /// Adds count to the stored hints with no upper limit and saves at once.
    /// </summary>
    public void GetHint( int count )
    {
        userInfoData.hintCount += count; 
        SaveUserInfo();
    }
}
