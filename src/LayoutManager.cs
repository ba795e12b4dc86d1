/*
 * Writes the in-game UI: the stage label, the coin count and the result screen. The result screen
 * picks one of three sprites from the clear and best flags, animates it, fills the rate text, and
 * chooses which button group to show from the stage clear flags in MainManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutManager : MonoBehaviour {

    [SerializeField]
    private Text coinText;

    [SerializeField]
    private GameObject coinInfo;

    public Image upperMistImage;
    public Image goalWhiteImage;
    public Text stageText;
    public ResultLayout resultLayout;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StageInfoWrite()
    {
        // The Unity object check skips scenes without a stage label.
        if (stageText)
        {
            // Stage numbers are zero-based internally, so stage 0 shows STAGE 1.
            stageText.text = "STAGE " + (MainManager.mainManager.nowStageNum + 1);
        }
    }
    /// <summary>
    /// コインのレイアウトを記述する。
    /// </summary>
    public void CoinTextWrite(int coinValue)
    {
        coinText.text = coinValue.ToString();
    }
    /// <summary>
    /// リザルトレイアウトを書く。
    /// </summary>
    public void ResultLayoutWrite(int score,int bestScore, bool stageClear, bool best)
    {
        coinInfo.SetActive(false);

        resultLayout.gameObject.SetActive(true);
        resultLayout.scoreText.text = score.ToString();
        resultLayout.bestScoreText.text = "BEST : " + bestScore;

        // Clear with best uses sprite 0, a 2x pop and the share button. Clear without best uses
        // sprite 1 and a 1.5x pop. A failed stage uses sprite 2 with no animation, so
        // resultTypeSprite needs three entries.
        if (stageClear)
        {
            if (best)
            {
                resultLayout.resultTypeImage.sprite = resultLayout.resultTypeSprite[0];
                iTween.ScaleTo(resultLayout.resultTypeImage.gameObject, iTween.Hash("x",2,"y",2,"time",0.5f));
                // The delay lets the grow tween finish (0.5s) before the shrink back to 1 starts
                // at 0.8s.
                iTween.ScaleTo(resultLayout.resultTypeImage.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f,"delay",0.8f));

                resultLayout.shareButton.SetActive(true);
            }
            else
            {
                resultLayout.resultTypeImage.sprite = resultLayout.resultTypeSprite[1];
                iTween.ScaleTo(resultLayout.resultTypeImage.gameObject, iTween.Hash("x", 1.5, "y", 1.5, "time", 0.5f));
                iTween.ScaleTo(resultLayout.resultTypeImage.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f,"delay",0.5f));
            }
        }
        else
        {
            resultLayout.resultTypeImage.sprite = resultLayout.resultTypeSprite[2];
        }

        // The rate compares the score with the coin maximum of the current stage.
        resultLayout.rateText.text = MainManager.mainManager.ClearRateReturn(score, MyGameManager.gameManager.stageManager.stageData.stageCoinMax[MainManager.mainManager.nowStageNum]);
        // With stageClearFlag of length 10, stage 8 passes (10 > 9) and the button groups are
        // swapped only if that stage is uncleared. Stage 9 fails (10 > 10) and always shows
        // FairButtons. ClearButtons is only ever hidden here, never shown.
        if (MainManager.mainManager.stageClearFlag.Length > MainManager.mainManager.nowStageNum + 1)
        {
            if (!MainManager.mainManager.stageClearFlag[MainManager.mainManager.nowStageNum])
            {
                resultLayout.ClearButtons.SetActive(false);
                resultLayout.FairButtons.SetActive(true);
            }
        }
        else
        {
            resultLayout.ClearButtons.SetActive(false);
            resultLayout.FairButtons.SetActive(true);
        }
    }
}
