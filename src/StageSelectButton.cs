/*
 * Holds the UI references for one stage-select entry and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectButton : MonoBehaviour {

    public Text stageNumber;
    public Text nowScoreAndBest;
    public Image grayFeadImage;
    public Image lockImage;
    public Text rateText;
}
