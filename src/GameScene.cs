/*
 * Declares serializable groupings of scene references: the popups, the result panel with its
 * labels, character objects and experience slider, and the pause panel root. It also defines
 * CheckBlock, a plain per-cell record that holds a number, a list of ints, a fill flag and three
 * index values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class UI_GRP
{
    public CharPopup            ui_CharPopup;
    public DiffPopup            ui_DifficultyPopup;
    public ShopPopup            ui_ShhopPopup;
    public SettingPopup         ui_SettingPopup;
    public AchivePopup          ui_AchivePopup;
    public MorePopup            ui_MorePoup;
    public StatisticPopup       ui_StatisticPopup;
    public HelpPopup            ui_HelpPopup;
    
}

[Serializable]
public class RESULT_GRP
{
    public GameObject       root;
    public GameObject[]     goCharacters; 

    public UILabel          labDifficultyName;
    public UILabel          labScore;
    public UILabel          labBestScore;
    public GameObject       goNewBest;
    public UILabel          labStartBtnName;
    public UILabel          labTotalPoint;
    public UILabel          labPlayTime;
    public UISlider         ExpGauge;
}

[Serializable]
public class PAUSE_GRP
{
    public GameObject       root;
}

public class CheckBlock
{
    public int              number;
    public List<int>        possNum;
    public bool             isFill;
    public int              rIndex;
    public int              cIndex;
    public int              aIndex;
}
