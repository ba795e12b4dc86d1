/*
 * Opens and closes a help panel by scaling it with iTween, and pages between two help images. When
 * firstFlg is set and the play count read from PrefsManager is zero, closing the panel also sets
 * stage 0 and loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

    [SerializeField]
    private GameObject helpHead;
    private bool helpActive;
    [SerializeField]
    private float activeEffectTime;

    [SerializeField]
    private Image helpImage;
    [SerializeField]
    private GameObject[] chengeButton;
    [SerializeField]
    private Sprite[] helpSprites;
    [SerializeField]
    private int nowImageNum;
    
    public bool firstFlg;

    public void HelpButtonPush()
    { 
        // Each press alternates between opening (scale 1) and closing (scale 0).
        helpActive = helpActive ? false : true;

        if (helpActive)
        {
            ScaleAnimatin(1);
        }
        else
        {
            if (PrefsManager.LoadPlayCountNum(1) == 0 && firstFlg)
            {
                // The scene load is requested before the close animation starts, and both are
                // issued on the same press.
                FirstHelpClose();
            }
            ScaleAnimatin(0);
        }
    }

    private void ScaleAnimatin(float to)
    {
        iTween.ScaleTo(helpHead, iTween.Hash("x", to,"y",to,"time",activeEffectTime,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
    }

    public void ImageChenge()
    {
        chengeButton[nowImageNum].SetActive(false);
        // Alternates between 0 and 1, so chengeButton and helpSprites each need at least two
        // entries. A starting value other than 0 moves to 0.
        nowImageNum = nowImageNum == 0 ? 1 : 0;
        chengeButton[nowImageNum].SetActive(true);
        helpImage.sprite = helpSprites[nowImageNum];
    }

    private void FirstHelpClose()
    {
        MainManager.mainManager.nowStageNum = 0;
        Application.LoadLevel(2);
    }
}
