/*
 * Records player input as timed action codes and, when recordPlay is set, replays a saved run on a
 * second PlayerManager. Recording appends each code sent by MyGameManager.ActionSend with the
 * seconds since Start, and hands the whole list to MainManager on the goal code. Playback parses
 * shadowData into records and consumes at most one due record per frame to track which turn keys
 * are held. It applies the resulting direction to recordPlayer every intervalAction seconds.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerRecordManager : MonoBehaviour {

    const string ON_LEFT = "l";
    const string ON_RIGHT = "r";
    const string OFF_LEFT = "el";
    const string OFF_RIGHT = "er";
    const string STREAT = "s";
    const string GOAL = "g";

    /// <summary>
    /// record->now->play
    /// </summary>

    public List<ActionInfo> nowPlayRecord = new List<ActionInfo>(); 
    public List<ActionInfo> records = new List<ActionInfo>();

    float startTime;

    public bool recordPlay;

    float nextTime;
    public float intervalAction = 0.1f;//rotateTubeヘッドを動かすインターバル秒数

    public string nowDirection = STREAT;

    float time;

    float timeOffset;

    int recordCount;

    bool onLeft;
    bool onRight;

    [SerializeField]
    private PlayerManager recordPlayer;

    public string shadowData;
    
    void Start()
    {

        if (!string.IsNullOrEmpty(shadowData))
        {
            if (recordPlay)
            {
                // shadowData holds entries separated by '/', each written as code,seconds. The
                // seconds parse with the invariant culture, so a period is the decimal mark on any
                // device.
                string[] commands = shadowData.Split('/');

                for(int i = 0; i < commands.Length; ++i)
                {
                    string[] info = commands[i].Split(',');

                    records.Add(new ActionInfo(float.Parse(info[1], System.Globalization.CultureInfo.InvariantCulture), info[0]));
                }
            }
        }

        startTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (recordPlay)
        {
            time = Time.realtimeSinceStartup - startTime;

            // Records must be in time order, since only the record at recordCount is checked.
            if (recordCount < records.Count && records[recordCount].time < time-timeOffset)
            {
                // This sets timeOffset to the current record's lateness. A record at 1.0 s
                // consumed at 1.05 s gives an offset of 0.05, so a next record at 1.5 s fires once
                // time passes 1.55 s. The gaps between actions are kept, and lateness shifts what
                // follows.
                timeOffset += time - records[recordCount].time - timeOffset;

                if (records[recordCount].actionType == ON_RIGHT)
                {
                    onRight = true;

                    // While both keys are held, the one pressed first keeps control. Releasing it
                    // hands control to the other key if that is still held; otherwise the ball
                    // straightens.
                    if (nowDirection != ON_LEFT)
                    {
                        nowDirection = ON_RIGHT;
                    }
                }
                else if(records[recordCount].actionType == ON_LEFT)
                {
                    onLeft = true;

                    if (nowDirection != ON_RIGHT)
                    {
                        nowDirection = ON_LEFT;
                    }
                }
                else if(records[recordCount].actionType == OFF_RIGHT)
                {
                    onRight = false;

                    if (nowDirection == ON_RIGHT)
                    {
                        if (onLeft)
                        {
                            nowDirection = ON_LEFT;
                        }
                        else
                        {
                            nowDirection = STREAT;

                            recordPlayer.RotateEnd();
                        }
                    }
                }
                else if(records[recordCount].actionType == OFF_LEFT)
                {
                    onLeft = false;

                    if (nowDirection == ON_LEFT)
                    {
                        if (onRight)
                        {
                            nowDirection = ON_RIGHT;
                        }
                        else
                        {
                            nowDirection = STREAT;

                            recordPlayer.RotateEnd();
                        }
                    }
                }
                else if(records[recordCount].actionType == GOAL)
                {
                    nowDirection = STREAT;

                    recordPlayer.RotateEnd();

                    Debug.Log("shodow " + recordPlayer.transform.position);
                    
                }

                recordCount++;
            }


            // Turning runs on its own clock. Direction records only change nowDirection, and one
            // RotateTubeHead step of 1 or -1 is applied every intervalAction seconds of real time.
            if (nextTime < Time.realtimeSinceStartup)
            {
                nextTime = Time.realtimeSinceStartup + intervalAction;

                if (nowDirection == ON_RIGHT)
                {
                    recordPlayer.RotateTubeHead(1);
                }
                else if (nowDirection == ON_LEFT)
                {
                    recordPlayer.RotateTubeHead(-1);
                }              
            }
        }
    }

    public void RecordAction(string actionType)
    {
        // Times use realtimeSinceStartup, so pauses with timeScale 0 still advance them.
        nowPlayRecord.Add(new ActionInfo(Time.realtimeSinceStartup - startTime, actionType));

        if (actionType == GOAL)
        {
            MainManager.mainManager.NewRecordGet(nowPlayRecord);
        }
    }
}

[System.Serializable]
public class ActionInfo
{
    public ActionInfo(float time, string actionType)
    {
        this.time = time;
        this.actionType = actionType;
    }

    public float time;
    public string actionType;
}
