/*
 * Builds the course ahead of the player as a chain of tube pieces spaced along z. StageCreateStart
 * resets the run and starts the StageCreate coroutine, which spawns a tube whenever the player
 * comes within aheadValue of the next spawn point. TubeCreate lets exactly one mode name each new
 * tube, and the name carries its layout: rows from stage or pattern data, random strings, or
 * all-zero strings. The row-based modes share createCrycleCount to repeat one row over several
 * tubes, and CoinPlus keeps the coin total and its on-screen text in step.
 */
using UnityEngine;
using System.Collections;

using DataTable;

/// <summary>
/// ステージを建設するマネージャー
/// </summary>
public class StageManager : MonoBehaviour
{

    /// <summary>
    /// Holds the tables read here: stageData per stage number, stagePatarnData rows,
    /// patarnStageData areas and gimicPatarmData lists of pattern indices.
    /// </summary>
    public StageData stageData;
    [SerializeField]
    private GameObject tubePrefab;
    /// <summary>
    /// Z of the last spawned tube; it starts at 0, so the first tube goes at z = interval.
    /// </summary>
    private float nextCreatePosi;
    /// <summary>
    /// How far ahead of the player tubes are kept; StageCreateStart copies aheadValueDefalut into
    /// it.
    /// </summary>
    [HideInInspector]
    public float aheadValue;
    public float aheadValueDefalut =100;
    /// <summary>
    /// 現在作っているステージの番号
    /// </summary>
    public int nowStageNum;
    /// <summary>
    /// Selects the patarnStageData entry whose areas StagePatarnCreate walks through.
    /// </summary>
    public int nowPatarnStageNum;
    /// <summary>
    /// Tubes made from the current row so far; every row-based mode uses it and resets it to 0 when
    /// a row is used up.
    /// </summary>
    private int createCrycleCount;
    /// <summary>
    /// Index of the current row in nowStageData for the finite mode; InfiniteTubeCreate also
    /// increments it.
    /// </summary>
    private int createProgress;
    /// <summary>
    /// 現在のステージ（ステージ番号で指定）のデータ
    /// </summary>
    private string[] nowStageData;
    /// <summary>
    /// ゴールを作成したかのフラグ
    /// </summary>
    private bool goalFlag;
    /// <summary>
    /// Distance in z between consecutive tubes.
    /// </summary>
    [SerializeField]
    private float interval=10;


    /// <summary>
    /// TubeCreate checks these in the order infinite, infinite pattern, pattern, so the first one
    /// switched on wins, and the finite mode runs when none are.
    /// </summary>
    [SerializeField]
    private InfiniteStageMode infiniteStageMode;
    [SerializeField]
    private InfinitePatarnCreateMode infinitePatarnCreateMode;
    [SerializeField]
    private PatarnStageMode patarnStageMode;

    /// <summary>
    /// 獲得金塊
    /// </summary>
    public int getCoin;

    /// <summary>
    /// Only aheadValue, getCoin and goalFlag are reset; createProgress, createCrycleCount,
    /// nextCreatePosi and the mode objects keep any values from an earlier run.
    /// </summary>
    public void StageCreateStart()
    {
        aheadValue = aheadValueDefalut;
        getCoin = 0;
        goalFlag = false;
        // An index outside stageData.stageData throws here; the fallback loads stage 0 and also
        // sets nowStageNum to 0 so the number and the loaded data agree.
        try
        {
            //ステージ番号で指定した数値がおかしい場合は０にする
            nowStageData = stageData.stageData[this.nowStageNum];
        }
        catch (System.IndexOutOfRangeException)
        {
            print("範囲外のステージ番号　ステージ０で実行" + nowStageNum);
            //このままstageData.stageData[999]とかで開始されると面倒クサいので０にして終了
            nowStageData = this.stageData.stageData[0];
            this.nowStageNum = 0;
        }
        // Started by name; the coroutine loops forever and ends only when Unity stops it, for
        // example when the object is destroyed.
        StartCoroutine("StageCreate");
    }

    /// <summary>
    /// ステージ建設
    /// </summary>
    /// <returns></returns>
    IEnumerator StageCreate()
    {
        // Spawns at most one tube per frame, so falling more than one interval behind takes
        // several frames to catch up. Example: player at z 50, aheadValue 100, next position 140;
        // 140 < 150, so it becomes 150 and a tube is made there, and the next frame 150 < 150
        // fails.
        while (true)
        {
            float nowZ = (MyGameManager.gameManager.playerManager.transform.position.z);
            float checkValue = nowZ + aheadValue;

            if (this.nextCreatePosi < checkValue)
            {
                this.nextCreatePosi += this.interval;
                TubeCreate(new Vector3(0.0f, 0.0f, this.nextCreatePosi));
            }
            yield return null;
        }
    }

    /// <summary>
    /// ステージを作る
    /// </summary>
    /// <param name="position">Position.</param>
    void TubeCreate(Vector3 position)
    {
		// The tube is parented under tubeHead keeping its world position, and its local rotation
		// is reset so it takes the head's orientation.
		GameObject tubeInst = 
			(GameObject)Object.Instantiate(this.tubePrefab, position, Quaternion.identity);
        tubeInst.transform.parent = MyGameManager.gameManager.tubeHead;
        tubeInst.transform.localRotation = Quaternion.identity;

        if (infiniteStageMode.on)
        {
            //ゲームが無限に続く場合
            InfiniteTubeCreate(tubeInst);
        }
        else if (infinitePatarnCreateMode.On)
        {
            InfinitePatarnCreate(tubeInst);
        }
        else if (this.patarnStageMode.On) 
        {
            StagePatarnCreate(tubeInst);
        }
        else
        {
            //ゲームが有限の場合
            NormalTubeCreate(tubeInst);
        }
    }

    /// <summary>
    /// 通常のブロック作成方法を使う場合
    /// </summary>
    void NormalTubeCreate(GameObject createTube)
    {
        // In each row the first two characters are a repeat count and the characters from index 3
        // on become the name. A row starting 03 names three tubes: the counter goes 1, 2, 3, and
        // at 3 <= 3 it resets and the next row begins; counts 00 and 01 still give one tube.
        if (this.createProgress < this.nowStageData.Length)
        {
            createTube.name = this.nowStageData[createProgress].Substring(3);
            this.createCrycleCount++;
            if (int.Parse(this.nowStageData[this.createProgress].Substring(0, 2)) <= (this.createCrycleCount))
            {
                this.createCrycleCount = 0;
                this.createProgress++;
            }
        }
        else if (!this.goalFlag)
        {
            // After the last row exactly one tube gets the goal name ending in g; every later tube
            // gets the plain name.
            createTube.name = "00000000000g";
            this.goalFlag = true;
        }
        else
        {
            createTube.name = "00000000000";
        }
    }

    /// <summary>
    /// Starts from pattern 0 when none is loaded, plays its rows like the finite mode, then loads a
    /// random rotated pattern. Integer Random.Range(1, Length) excludes both index 0 and Length, so
    /// pattern 0 is only ever the opening one.
    /// </summary>
    void InfinitePatarnCreate(GameObject createTube)
    {
        if (this.infinitePatarnCreateMode.nowStageData == null || infinitePatarnCreateMode.nowStageData.Length == 0)
        {
            infinitePatarnCreateMode.nowStageData = stageData.stagePatarnData[0];
        }

        if (this.infinitePatarnCreateMode.nowStageProgress < this.infinitePatarnCreateMode.nowStageData.Length)
        {
            createTube.name = this.infinitePatarnCreateMode.nowStageData[this.infinitePatarnCreateMode.nowStageProgress].Substring(3);
            this.createCrycleCount++;
            if (int.Parse(this.infinitePatarnCreateMode.nowStageData[this.infinitePatarnCreateMode.nowStageProgress].Substring(0, 2)) <= (this.createCrycleCount))
            {
                this.createCrycleCount = 0;
                this.infinitePatarnCreateMode.nowStageProgress++;
            }
        }
        else
        {
            infinitePatarnCreateMode.nowStageData = RandomRotateStageData(this.stageData.stagePatarnData[UnityEngine.Random.Range(1,this.stageData.stagePatarnData.Length)]);
            this.infinitePatarnCreateMode.nowStageProgress = 0;

        }
        

    }

    /// <summary>
    /// ゲームに終わりが無いパターンの場合
    /// </summary>
    /// <param name="createTube">Create tube.</param>
    void InfiniteTubeCreate(GameObject createTube)
    {
        // Names each tube with the current random string and replaces it once the counter reaches
        // infiniteCreatePrograss; with the default 0 the first string lasts one tube. Later counts
        // come from Random.Range(3, 20), that is 3 to 19 tubes.
        createTube.name = infiniteStageMode.InfiniteNowStageData;
        this.createCrycleCount++;

        if (this.infiniteStageMode.infiniteCreatePrograss <= (this.createCrycleCount))
        {
            this.createCrycleCount = 0;
            this.createProgress++;
            infiniteStageMode.InfiniteNowStageData = RandomStageDataReturn();     
            this.infiniteStageMode.infiniteCreatePrograss = UnityEngine.Random.Range(3, 20);
        }
    }


    /// <summary>
    /// スタートとゴールの間に存在するステージ
    /// １１個の数値がランダムに作成されている
    /// </summary>
    /// <returns>The stage data return.</returns>
    string RandomStageDataReturn()
    {
        // Builds 11 characters: position 6 is always 0, and each other position is 0 with 85%
        // chance and otherwise 1 or 2, since integer Random.Range excludes its upper bound 3.
        string returnData = string.Empty;
        for (int i = 0; i < 11; ++i)
        {
            if (i == 6 || UnityEngine.Random.value < 0.85f)
            {
                returnData += "0";
            }
            else
            {
                returnData += UnityEngine.Random.Range(1, 3).ToString();
            }
        }

        return returnData;
    }



    /// <summary>
    /// パターン。一番マトモにゲーム！
    /// </summary>
    void StagePatarnCreate(GameObject createTube)
    {
		// Opens with pattern 0, then goes through the areas of patarnStageData[nowPatarnStageNum].
		// Each time the loaded pattern runs out, the area advances only if the player's z has
		// passed that area's distance, so one area keeps producing patterns until the player gets
		// there.
		if (this.patarnStageMode.nowStageData == null || patarnStageMode.nowStageData.Length == 0) 
		{
			this.patarnStageMode.nowStageData = stageData.stagePatarnData [0];
		}

        if (this.patarnStageMode.nowStageProgress < this.patarnStageMode.nowStageData.Length)
        {
            createTube.name = this.patarnStageMode.nowStageData[this.patarnStageMode.nowStageProgress].Substring(3);
            this.createCrycleCount++;
            if (int.Parse(this.patarnStageMode.nowStageData[this.patarnStageMode.nowStageProgress].Substring(0, 2)) <= (this.createCrycleCount))
            {
                this.createCrycleCount = 0;
                this.patarnStageMode.nowStageProgress++;
            }
        }
        else if (this.patarnStageMode.nowEreaProgress < stageData.patarnStageData[nowPatarnStageNum].progressData.Length)
        {
            //エリアを進める
            if (MyGameManager.gameManager.playerManager.transform.position.z > stageData.patarnStageData[nowPatarnStageNum].distance[this.patarnStageMode.nowEreaProgress])
            {
                this.patarnStageMode.nowEreaProgress++;
            }

            if (this.patarnStageMode.nowEreaProgress < stageData.patarnStageData[nowPatarnStageNum].progressData.Length)
            {
                // The area's progressData entry picks a gimicPatarmData list of pattern indices,
                // and one of them is drawn at random; for example, if the entry is 2 and
                // gimicPatarmData[2] is {4, 7}, pattern 4 or 7 is loaded, rotated.
                int gimicType = this.stageData.patarnStageData[this.nowPatarnStageNum].progressData[this.patarnStageMode.nowEreaProgress];
                int[] typeBox = this.stageData.gimicPatarmData[gimicType];
                string[] createData = this.stageData.stagePatarnData[typeBox[UnityEngine.Random.Range(0, typeBox.Length)]];
                this.patarnStageMode.nowStageData = RandomRotateStageData(createData);
                this.patarnStageMode.nowStageProgress = 0;
            }
            else
            {
                // Once every area is done, each tube gets the plain name.
                Debug.Log("boss");
                createTube.name  =  "00000000000";
            }
        }
        else
        {
            createTube.name = "00000000000";
        }
    }

    /// <summary>
    /// コインを追加する
    /// </summary>
    /// <param name="plus">Plus.</param>
    public void CoinPlus(int plus)
    {
        // The coin text is rewritten after every change so it always shows getCoin.
        this.getCoin += plus;
        MyGameManager.gameManager.layoutManager.CoinTextWrite(this.getCoin);
    }

    /// <summary>
    /// ステージデータをランダム回転させて返す
    /// </summary>
    string[] RandomRotateStageData(string[] data)
    {
        // Picks a shift of 0 to 12 and rotates the part after the first three characters of each
        // row left by it, keeping those three in front: with shift 2, a layout ABCDE becomes
        // CDEAB. The rows of the array passed in are replaced and that same array is returned, so
        // the source rows in stageData change as well.
        int rotateValue = UnityEngine.Random.Range(0, 13);
        UnityEngine.Debug.Log(rotateValue);

        for (int i = 0; i < data.Length; ++i)
        {
            string frontData = data[i].Substring(0, 3);
            string rotateData = data[i].Substring(3);

            string firstHalf = rotateData.Substring(0, rotateValue);
            string latterHalf = rotateData.Substring(rotateValue);

            data[i] = frontData + latterHalf + firstHalf;
        }
        return data;
    }


}

/// <summary>
/// Inspector state for the random mode: the current name and how many tubes it lasts.
/// </summary>
[System.Serializable]
public class InfiniteStageMode
{
    public bool on;
    public string InfiniteNowStageData = "00000000000";
    public int infiniteCreatePrograss;
}

/// <summary>
/// State for the endless pattern mode: the loaded pattern rows and the index of the next row to
/// use.
/// </summary>
[System.Serializable]
public class InfinitePatarnCreateMode
{
    public bool On;
    public string[] nowStageData;
    public int nowStageProgress;
}

/// <summary>
/// State for the area-based mode; nowEreaProgress indexes both progressData and distance of the
/// current patarnStageData entry.
/// </summary>
[System.Serializable]
public class PatarnStageMode
{
    public bool On;
    public string[] nowStageData;
    public int nowStageProgress;
    public int nowEreaProgress;
}
