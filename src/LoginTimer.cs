/*
 * Keeps several values in PlayerPrefs: the seconds and play count of the current session, a daily
 * best, and the date of the last daily reset. On start it stores today's date if none is saved,
 * clears the daily best when today is later than the saved date, and zeroes the session counters.
 * While running it tracks Time.time, and on pause and on quit it adds the whole seconds not yet
 * counted to the stored login seconds and saves. DataSend packs the two session counters into a
 * history record for the web service.
 */
using UnityEngine;
using Cross;

public class LoginTimer : MonoBehaviour
{
    private const string OneLoginSecondSave = "OneLoginSecondSave";
    public const string OnePlayCountSave = "OnePlayCountSave";
    public const string DailyBestSave = "DailyBestSave";
    private const string YearSave = "YearSave";
    private const string MonthSave = "MonthSave";
    private const string DaySave = "DaySave";

    /// <summary>
    /// Each property reads and writes PlayerPrefs directly, and an unset key reads as 0.
    /// </summary>
    public static int OneLoginSecond
    {
        get
        {
            return PlayerPrefs.GetInt(OneLoginSecondSave);
        }
        set
        {
            PlayerPrefs.SetInt(OneLoginSecondSave, value);
        }
    }

    public static int OnePlayCount
    {
        get
        {
            return PlayerPrefs.GetInt(OnePlayCountSave);
        }
        set
        {
            PlayerPrefs.SetInt(OnePlayCountSave, value);
        }
    }
    public static int DailyBest
    {
        get
        {
            return PlayerPrefs.GetInt(DailyBestSave);
        }
        set
        {
            PlayerPrefs.SetInt(DailyBestSave, value);
        }
    }

    public static int Year
    {
        get { return PlayerPrefs.GetInt(YearSave); }
        set { PlayerPrefs.SetInt(YearSave, value); }
    }
    public static int Month
    {
        get { return PlayerPrefs.GetInt(MonthSave); }
        set { PlayerPrefs.SetInt(MonthSave, value); }
    }
    public static int Day
    {
        get { return PlayerPrefs.GetInt(DaySave); }
        set { PlayerPrefs.SetInt(DaySave, value); }
    }
    private void Start()
    {

        // A saved year of 0, as from a missing key, counts as a first run and stores today as the
        // saved date.
        if (Year == 0)
        {
            Year = System.DateTime.Today.Year;
            Month = System.DateTime.Today.Month;
            Day = System.DateTime.Today.Day;
            PlayerPrefs.Save();
        }

        string debug;
        string debugDay;
        string year = System.DateTime.Today.Year.ToString();
        string month = System.DateTime.Today.Month.ToString("00");
        string day = System.DateTime.Today.Day.ToString("00");
        // Month and day are padded to two digits, so month 3 day 7 appends 0307 and a later
        // calendar day gives a larger number.
        debug = year + month + day;



        string savedYear = Year.ToString();
        string savedMonth = Month.ToString("00");
        string savedDay = Day.ToString("00");
        debugDay = savedYear + savedMonth + savedDay;

        // Only a move forward clears the daily best. If the clock goes back, the saved date is
        // kept and nothing is cleared.
        if (int.Parse(debug) > int.Parse(debugDay))
        {
            DailyBest = 0;
            Year = System.DateTime.Today.Year;
            Month = System.DateTime.Today.Month;
            Day = System.DateTime.Today.Day;
            PlayerPrefs.Save();
        }

        Debug.Log(debug);
        Debug.Log(debugDay);

        // The session counters restart at zero on every start, after the date check.
        OneLoginSecond = 0;
        OnePlayCount = 0;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Last Time.time seen in Update. Pause and quit read this value, not Time.time.
    /// </summary>
    private float time;
    // Whole seconds of this session already added to OneLoginSecond.
    private int counted;

    void Update()
    {
        time = Time.time;
    }

    void OnApplicationQuit()
    {
        // Adds only the session time since the last pause, resume or quit.
        OneLoginSecond += Mathf.FloorToInt(time) - counted;
        counted = Mathf.FloorToInt(time);

        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool pause)
    {
        // Example: with time 125.7 and counted 60, 65 seconds are added and counted becomes 125,
        // so the next call adds only later seconds.
        OneLoginSecond += Mathf.FloorToInt(time) - counted;
        counted = Mathf.FloorToInt(time);

        PlayerPrefs.Save();
    }

    private void DataSend()
    {
        // Besides the leading 2, this sends the user id, the session seconds and the play count,
        // and every other column is null.
        Cross.WebService.Service.InsertCommonHistory(2, Utility.GenerateId,
        null,/*CompanyId*/
        null,/*StageNum*/
        OneLoginSecond,/*Time*/
        OnePlayCount,/*Count*/
       null,/*avgScore*/
       null,/*Score>=50+nornal.Enemy*/
       null,/*Score>=80*/
       null,/*failureRate*/
       null, /*Level1*/
       null, /*Level1_Score*/
       null, /*Level2*/
       null, /*Level2_Score*/
       null, /*Level3*/
       null, /*Level3_Score*/
       null, /*Level4*/
       null, /*Level4_Score*/
       null, /*Level5*/
       null, /*Level5_Score*/
       null, /*Level6*/
       null, /*Level6_Score*/
       null, /*Level7*/
       null, /*Level7_Score*/
       null, /*Level8*/
       null, /*Level8_Score*/
       null, /*Level9*/
       null, /*Level9_Score*/
       null, /*Level10*/
       null, /*Level10_Score*/
       null, /*Level11*/
       null, /*Level11_Score*/
       null, /*LevelEx*/
       null, /*LevelEx_Score*/
       null,/*delta_normal*/
       null,/*delta_hard*/
       null /*delta*/
        );
    }
}
