/*
 * Runs one stage play. At start it builds the stage from the stage index held in
 * MainManager.mainManager. It then passes button input to PlayerManager and records each action
 * through PlayerRecordManager. A goal or a crash ends in Result, which counts only the first
 * outcome: it updates the clear flag, best score and coin totals, shows the result layout and an
 * interstitial, and sends a history entry. The public methods after Result back the result-screen
 * buttons and load scenes by build index.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using DataTable;
using UnityEngine.UI;

public class MyGameManager : MonoBehaviour {

    /// <summary>
    /// Static handle set in Awake so PlayerManager and SettingManager can reach this instance. It
    /// points at the most recently awakened one.
    /// </summary>
    public static MyGameManager gameManager;

    public PlayerManager playerManager;

    public StageManager stageManager;

    public LayoutManager layoutManager;
    public DebugManager debugManager;

    public Transform tubeHead;
    public Rigidbody tubeHeadRigidbody;
    public PlayerRecordManager playerRecordManager;

    public float gimicTimeScale;

    float startTime;

    /// <summary>
    /// Set by the first Result call, so a later goal or crash returns without sending anything.
    /// </summary>
    bool resulted;

    public static int MaxCoin;
    public static int StageNum;

    private bool clearF;

    [SerializeField]
    private LoadHistoryCommonManager loadHistoryCommonManager;

    void Awake()
    {
        gameManager = this;
    }

    void Start()
    {
        // StageNum is 1-based, while stageManager keeps the 0-based index; for example, index 4
        // gives StageNum 5.
        StageNum = MainManager.mainManager.nowStageNum + 1;

        stageManager.nowStageNum = MainManager.mainManager.nowStageNum;

        stageManager.StageCreateStart();

        layoutManager.StageInfoWrite();

        startTime = Time.realtimeSinceStartup;

        MainManagerC.LoadInterstitial();
    }

    public void MoveStart(string buttonType)
    {
        // PlayerManager.FixedUpdate does nothing until this flag is set, so the first button press
        // starts forward motion.
        playerManager.moveStart = true;
 
        ActionSend(buttonType);
    }
    public void MoveEnd(string buttonType)
    {
        playerManager.RotateEnd();

        // Prefixing e turns a press code into its release code; for example, l becomes el, the
        // OFF_LEFT code that PlayerRecordManager replays.
        ActionSend("e" + buttonType);
    }

    public void ActionSend(string actionType)
    {
        if (playerRecordManager)
        {
            playerRecordManager.RecordAction(actionType);
        }
    }

    public void RotatePlayer(float direction)
    {
        playerManager.RotateTubeHead(direction);
    }

    public void GameOver()
    {
        Result(false);
    }

    public void GoalEffectStart()
    {
        ActionSend("g");

        SoundManager.soundManager.SEPlay(2);

        StartCoroutine(GoalEffecting());
    }
    IEnumerator GoalEffecting()
    {
        gameManager.layoutManager.goalWhiteImage.color = Color.white;

        // The fade runs for two seconds in its own coroutine while this one waits only half a
        // second, so the result layout appears while the flash is still fading.
        ImageColorChenge(gameManager.layoutManager.goalWhiteImage,Color.white, new Color(1, 1, 1, 0), 2);

        yield return new WaitForSeconds(0.5f);

        Result(true);
    }


    void Result(bool stageClear)
    {
        if (resulted) return;

        resulted = true;

        clearF = stageClear;

        if (stageClear) MainManager.mainManager.UpdateStageClearFlag(MainManager.mainManager.nowStageNum,true);

        int bestScore = MainManager.mainManager.bestScores[stageManager.nowStageNum];

        int nowScore = stageManager.getCoin;

        MainManager.mainManager.UpdateGetUntilAllGetCoin(nowScore);

        // Real time includes pauses and ignores timeScale. System.Math.Round rounds halves to
        // even, so 2.5 s is sent as 2 and 3.5 s as 4.
        int timeResult = (int)System.Math.Round(Time.realtimeSinceStartup - startTime);

        Debug.Log("time " + timeResult);

        bool newRecord = false;

        // Only a strictly higher coin count replaces the stored best; an equal score leaves
        // newRecord false.
        if (nowScore > bestScore)
        {
            MainManager.mainManager.UpdateBestScore(stageManager.nowStageNum, nowScore);
            bestScore = nowScore;
            newRecord = true;
        }

        layoutManager.ResultLayoutWrite(nowScore,bestScore,stageClear,newRecord);

        MainManagerC.ShowInterstitial();

        //スコア送信
        StageData stageData = new StageData();

        MaxCoin = stageData.stageCoinMax[MainManager.mainManager.nowStageNum];

        int gameType = MainManager.mainManager.nowStageNum + 1;
        int clear;
        // The history code inverts the bool: 0 for a clear, 1 for a failure. RetrunStageSelect and
        // Retry use the same mapping from clearF.
        if (stageClear)
        {
            clear = 0;
        }
        else
        {
            clear = 1;
        }
        DataSend.SendCommonHistroy(gameType, clear, nowScore, timeResult, MaxCoin, loadHistoryCommonManager.ServerScoreActive);

        PrefsManager.SavePlayCountNum(stageManager.nowStageNum + 1);
    }

    void ImageColorChenge(Image image, Color from, Color to, float timeMax)
    {
        StartCoroutine(ImageColorChenging(image, from, to, timeMax));
    }

    IEnumerator ImageColorChenging(Image image, Color from, Color to, float timeMax)
    {
        float time = 0;

        while (true)
        {            
            time += Time.deltaTime;

            image.color = Color.Lerp(from, to, time / timeMax);

            if (time>=timeMax)
            {
                break;
            }
          
            yield return null;
        }

        // The loop can overshoot timeMax by part of a frame, so the target color is assigned
        // exactly once it ends.
        image.color = to;
    }

    /// <summary>
    /// 以下リザルトボタン用
    /// </summary>
    public void RetrunStageSelect()
    {
        // This is the same call as in Retry except for the seventh argument, 0 here and 1 there.
        // The play count is the one saved at the end of Result.
        Cross.WebService.Service.InsertCommonHistory(3, Utility.GenerateId, null, null, MainManager.mainManager.nowStageNum + 1, clearF ? 0 : 1, 0, PrefsManager.LoadPlayCountNum(stageManager.nowStageNum + 1), null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

        SoundManager.soundManager.BGMPlay(true, 0);
        Application.LoadLevel(1);
    }

    public void Share()
    {
        MainManager.mainManager.Share();
    }

    public void Plus()
    {
        MainManager.mainManager.Plus();
    }

    public void Next()
    {
        // The index is raised before the load, so the next Start of this class reads the raised
        // index.
        MainManager.mainManager.nowStageNum++;

        Application.LoadLevel(2);
    }

    public void Retry()
    {
        Cross.WebService.Service.InsertCommonHistory(3, Utility.GenerateId, null, null, MainManager.mainManager.nowStageNum + 1, clearF ? 0 : 1, 1, PrefsManager.LoadPlayCountNum(stageManager.nowStageNum + 1), null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        // Loads scene 2 without touching the index, so the same stage is built again.
        Application.LoadLevel(2);
    }

    public void Ranking()
    {
        MainManager.mainManager.Ranking();
    }

    public void Rate()
    {
        MainManager.mainManager.Rate();
    }

    public void PushSoundPlay()
    {
        SoundManager.soundManager.SEPlay((int)SE_TYPE.push);
    }
}
