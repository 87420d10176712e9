/*
 * Fills labels with each saved record's win count and average time, their win total and the total
 * point whenever the popup is enabled, and can wipe those records after a yes/no prompt, then
 * refresh.
 */
using UnityEngine;

public class StatisticPopup : UI_PoupupBase
{
    public UILabel labTotalPoint;
    public UILabel[] labClearCounts;
    public UILabel[] labCleaTimes;

    private void OnEnable()
    {
        SetInfo();
    }

    private void SetInfo()
    {
        UserInfo userInfo = DataManager.Instance.userInfoData;
        int totalCount = userInfo.recordData.Length;

        int totalWinCount = 0;
        for(int i = 0; i < totalCount; i++)
        {
            totalWinCount += userInfo.recordData[i].winCount;
            // labClearCounts needs one more label than recordData has entries; the extra final
            // label gets the summed win count.
            labClearCounts[i].text = userInfo.recordData[i].winCount.ToString();
            // The average is widened to long and multiplied by 1000 before formatting, so 75
            // becomes 75000.
            labCleaTimes[i].text = GameManager.Instance.GetTimeStr(userInfo.recordData[i].avearage_time * 1000L);
        }
        labClearCounts[totalCount].text = totalWinCount.ToString();

        labTotalPoint.text = userInfo.totalPoint.ToString();
    }

    public void ResetRecordData()
    {
        DataManager.Instance.ResetRecordData();        
    }


    public void OnReturnResetPopup(bool bYes)
    {
        if(bYes)
        {
            ResetRecordData();

            SetInfo();

            PopupManager.Instance.ShowCommonPopup("MSG_INIT_A", PopupManager.ButtonType.OK, null);
        }
    }

    public void OnClickBtn(GameObject go)
    {
        // Buttons are matched by GameObject name, so renaming one in the scene silently skips its
        // case.
        switch(go.name)
        {
            case "4_Close_Btn":
                PlayOpenTween(false);
                break;
            case "5_Reset_Btn":
                PopupManager.Instance.ShowCommonPopup("MSG_INIT_Q", PopupManager.ButtonType.YESNO, OnReturnResetPopup);
                break;
        }
    }
}
