/*
 * Keeps the game's persistent progress and settings in one object that survives scene loads. On
 * the first Awake it reads per-stage best scores, clear flags, player colour, sound setting and a
 * coin counter from PlayerPrefs into public fields. The Update methods then write a field and its
 * PlayerPrefs key together. Duplicates created by reloading a scene destroy themselves, and the
 * static mainManager field points at the surviving instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it stays true across scene loads and records that the persistent instance already
    /// exists.
    /// </summary>
    private static bool created = false;
    public static MainManager mainManager;

    int stageMax = 20;
    string bestScorePrefsString = "BESTSCORE"; //各ステージハイスコア保存用文字列
    string playerColorPrefsString = "PlayerColor";//プレイヤー保存用文字列
    string soundPrefsString = "Sound";//サウンド保存用文字列

    /// <summary>
    /// Indexed by stage number 0 to 19; a stage passed to UpdateBestScore or UpdateStageClearFlag
    /// outside that range makes the array access throw.
    /// </summary>
    public int[] bestScores = new int[20];
    public bool[] stageClearFlag = new bool[20];
    string stageClearFlagString = "StageClearFlag";
    string untilAllGetCoinString = "UntilCoin";

    public int nowStageNum = 0;
    public int nowSelectPlayerColor = 0;
    public int soundOn = 0;

    public List<ActionInfo> backRecords = new List<ActionInfo>();

    public int untilAllGetCoin;

    public int allBestScoreSum;

    void Awake()
    {
        if (created == false)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;

            mainManager = this;

            AllBestScoreGet();
            PlayerColorGet();
            SoundInfoGet();

            for (int i = 0; i < stageClearFlag.Length; i++)
            {
                stageClearFlag[i] = GetStageClearFlag(i);
            }

            untilAllGetCoin = GetUntilAllGetCoin();

            UpdateAllBestScoreSum();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // A stored sound value of 0 means sound on, so a fresh install with no saved key starts
        // with music playing.
        SoundManager.soundManager.playSound = soundOn == 0 ? true : false;
        SoundManager.soundManager.BGMPlay(SoundManager.soundManager.playSound);
    }

    public void StageStart()
    {
        Application.LoadLevel(1);
    }

    void AllBestScoreGet()
    {
        for (int i = 0; i < stageMax; i++)
        {
            bestScores[i] = BestScoreGet(i);
        }
    }
    void UpdateAllBestScoreSum()
    {
        allBestScoreSum = 0;
        for (int i = 0; i < bestScores.Length; i++)
        {
            allBestScoreSum += bestScores[i];
        }
    }


    /// <summary>
    /// Keeps a reference to the passed list and logs it as comma pairs joined by slashes; for
    /// example, two entries become "X,1.25/Y,2.00".
    /// </summary>
    public void NewRecordGet(List<ActionInfo> record)
    {
        backRecords = record;

        string rt = string.Empty;
        for (int i = 0; i < record.Count; i++)
        {
            rt += record[i].actionType + "," + record[i].time.ToString("0.00");
            if (i < record.Count - 1) rt += "/";
        }

        Debug.Log(rt);
    }

    //hightスコアの管理：PlayerPrefs
    int BestScoreGet(int stageNum)
    {
        // Each key is the prefix plus the stage number, so stage 3 reads "BESTSCORE3"; a missing
        // key gives 0.
        return PlayerPrefs.GetInt(bestScorePrefsString + stageNum);
    }
    public void UpdateBestScore(int stageNum, int setScore)
    {
        // Overwrites the stored score without comparing it to the old one, then refreshes the
        // cached total.
        PlayerPrefs.SetInt(bestScorePrefsString + stageNum, setScore);
        bestScores[stageNum] = setScore;

        UpdateAllBestScoreSum();
    }

    void PlayerColorGet()//プレイヤーの色を獲得
    {
        nowSelectPlayerColor = PlayerPrefs.GetInt(playerColorPrefsString);
    }
    public void UpdatePlayerColor(int setColorNum)
    {
        nowSelectPlayerColor = setColorNum;
        PlayerPrefs.SetInt(playerColorPrefsString, setColorNum);
    }

    void SoundInfoGet()
    {
        soundOn = PlayerPrefs.GetInt(soundPrefsString);
    }
    public void UpdateSoundOn(int set)
    {
        soundOn = set;
        SoundManager.soundManager.playSound = (soundOn == 0 ? true : false);
        SoundManager.soundManager.BGMPlay(SoundManager.soundManager.playSound);
        PlayerPrefs.SetInt(soundPrefsString, set);
    }

    public int GetUntilAllGetCoin()
    {
        return PlayerPrefs.GetInt(untilAllGetCoinString);
    }
    public void UpdateGetUntilAllGetCoin(int plus)
    {
        // Adds to the cached count and saves the new total, so a negative plus lowers the count.
        untilAllGetCoin += plus;

        PlayerPrefs.SetInt(untilAllGetCoinString, untilAllGetCoin);
    }
    public bool GetStageClearFlag(int num)
    {
        // Any nonzero stored value counts as cleared; a missing key reads as 0 and so gives false.
        int x = PlayerPrefs.GetInt(stageClearFlagString + num);
        bool ret;
        if (x == 0)
        {
            ret = false;
        }
        else
        {
            ret = true;
        }

        return ret;
    }
    public void UpdateStageClearFlag(int num, bool set)
    {
        stageClearFlag[num] = set;
        PlayerPrefs.SetInt(stageClearFlagString + num, set == true ? 1 : 0);
    }

    public string ClearRateReturn(int parcent, int max)
    {
        // Integer percent, truncated: 7 of 10 gives 70 and "A", and 1 of 3 gives 33 and "C". A
        // result of 20 or less, including a negative one, gives "D", a result above 100 gives an
        // empty string, and a max of 0 throws DivideByZeroException.
        int val = parcent * 100 / max;
        if (val <= 20) return "D";
        if (val <= 40) return "C";
        if (val <= 60) return "B";
        if (val <= 80) return "A";
        if (val <= 100) return "S";
        else return string.Empty;
    }

    public void Ranking()
    {
    }
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.obveza.hyperdome");
    }
    public void Share()
    {

    }

    public void Plus()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
}
