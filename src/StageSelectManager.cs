/*
 * Builds the stage select screen: Start shows the sum of best scores, starts StageButtonCreate and
 * posts the player's totals to the ranking service. The coroutine lays out twenty buttons and
 * names each with its zero-based stage index, which StageSelect later parses back to choose the
 * stage to load. A stage is open when it is the first one or the stage before it is marked cleared
 * in MainManager.
 */
using UnityEngine;
using System.Collections;

using DataTable;
using UnityEngine.UI;
using System.Collections.Generic;

using Cross;

/// <summary>
/// ステージセレクトです。
/// </summary>
public class StageSelectManager : MonoBehaviour
{
    
    [SerializeField]
    Transform stageButtonHead;
    [SerializeField]
    StageSelectButton stageButtonOrigen;
    [SerializeField]
    StageData stageData;
    [SerializeField]
    Text allStageBestSumText;
    [SerializeField]
    HelpManager helpManager;

    void Start()
    {
        allStageBestSumText.text = "BestSum : " 
            + MainManager.mainManager.allBestScoreSum;
        
        //ボタン生成
        StartCoroutine(StageButtonCreate());




        // Sends the user name, best-score sum, daily best and total coins; the remaining arguments
        // are 0 or null.
        Cross.WebService.RankingService.InsertRanking(
            RankingManager.UserName, 
            MainManager.mainManager.allBestScoreSum,
            LoginTimer.DailyBest ,
            MainManager.mainManager.untilAllGetCoin ,
            0,
            0,
            0, null, null, null
        );
    }

    /// <summary>
    /// ステージセレクトボタンを生成する
    /// </summary>
    IEnumerator StageButtonCreate()
    {
        int createCountMax = 20;
        int createCount = 0;
        //1行に並べるボタン数
        int tate = 4;
        //ボタン間間隔
        float intervalScale = 180.0f;
        // Four buttons per row, 180 units apart, one button per frame; button 5 sits at j 1, i 1,
        // so at (180, -180). Each grows from scale 0 to 1 over one second.
        for (int j = 0; createCount < createCountMax; ++j)
        {
            for (int i = 0; i < tate; ++i)
            {
                //ボタン作成
                StageSelectButton nowButton = (StageSelectButton)Instantiate(stageButtonOrigen, this.transform.position, Quaternion.identity);
                nowButton.gameObject.SetActive(true);
                nowButton.transform.SetParent(this.stageButtonHead);
                nowButton.transform.localPosition = new Vector3(intervalScale * i, intervalScale * j * -1.0f, 0.0f);
                nowButton.transform.localScale = Vector3.zero;
                iTween.ScaleTo(nowButton.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "islocal", true, "time", 1.0F));
                nowButton.name = createCount.ToString();

                nowButton.stageNumber.text = (createCount+1).ToString();
                // Shows best and maximum coins padded to three digits, so 7 of 25 reads 007/025.
                nowButton.nowScoreAndBest.text = 
                        MainManager.mainManager.bestScores[createCount].ToString("000")
                            + "/"
                            + this.stageData.stageCoinMax[createCount].ToString("000");

                //最初のボタンか、前のステージをクリアしていればレートテキスト
                //そうでない場合はグレイスケールにする
                if ( (j == 0 && i == 0) || MainManager.mainManager.stageClearFlag[createCount - 1])
                {
                    // The first-button test short-circuits, so stageClearFlag is never read at
                    // index -1; locked buttons get the gray overlay instead of a rate.
                    nowButton.rateText.transform.parent.gameObject.SetActive(true);
                    nowButton.rateText.text = 
                        MainManager.mainManager.ClearRateReturn(MainManager.mainManager.bestScores[createCount], this.stageData.stageCoinMax[createCount]);
                }
                else
                {
                    nowButton.grayFeadImage.enabled = true;
                }
                //次の数値に。

                createCount++;
                if (createCount >= createCountMax)
                {
                    // With twenty buttons and four per row, this stops right after the fifth row
                    // is full.
                    yield break;
                }
                yield return null;
            }
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// タップされたステージを選択する
    /// </summary>
    public void StageSelect(GameObject buttonObje)
    {
        // A stored play count of 0 opens the help with firstFlg set instead of starting a stage.
        int installCount = PrefsManager.LoadPlayCountNum(1);

        if (PrefsManager.LoadPlayCountNum(1) == 0)
        {
            helpManager.firstFlg = true;
            helpManager.HelpButtonPush();
            return;
        }


        int stageNum = 0;
        // A locked stage is ignored; an open one is stored in MainManager, the title BGM starts,
        // and scene (int)DialogIfType.Stage, which is 2, loads.
        if (int.TryParse(buttonObje.name,out stageNum))
        {
            if (stageNum != 0 && !MainManager.mainManager.stageClearFlag[stageNum - 1])
            {
                return;
            }
            MainManager.mainManager.nowStageNum = stageNum;
            SoundManager.soundManager.BGMPlay (true, (int)Audio.BgmTitle);
            Application.LoadLevel((int)DialogIfType.Stage);
        }
        else
        {
            Debug.LogWarning("名前がオカシイゾ　－＞" + buttonObje.name);
        }
    }

    public void Back()
    {
        Application.LoadLevel(0);
    }
    public void Ranking()
    {
        MainManager.mainManager.Ranking();
    }
    public void Help()
    {

    }
    public void Setting()
    {
        
    }
   
    public void PushSoundPlay()
    {
        SoundManager.soundManager.SEPlay(0);
    }
}
