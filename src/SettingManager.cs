/*
 * Drives the settings panel. On start it syncs the color toggles and the sound icon with
 * MainManager. It stores a picked ball color or a flipped sound setting there, then refreshes the
 * player ball or the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{

    [SerializeField]
    private Toggle[] playerColorToggles;
    [SerializeField]
    private Image soundImage;
    [SerializeField]
    private Sprite[] soundSprites;
    [SerializeField]
    private GameObject settingHead;


    int nowSelectColorNum;

    void Start()
    {
        nowSelectColorNum = MainManager.mainManager.nowSelectPlayerColor;

        for (int i = 0; i < playerColorToggles.Length; ++i)
        {
            if (i == nowSelectColorNum)
            {
                playerColorToggles[i].isOn = true;
            }
            else
            {
                playerColorToggles[i].isOn = false;
            }
        }

        SoundSpriteUpDate();
    }

    void Update()
    {
    }

    public void PlayerColorChenge(GameObject toggle)
    {
        int number = 0;

        // The toggle's GameObject name is read as the color index. A non-numeric name leaves the
        // stored color unchanged, though the ball is still refreshed.
        if (int.TryParse(toggle.name, out number)) { MainManager.mainManager.UpdatePlayerColor(number); }

        MyGameManager.gameManager.playerManager.ColorUpDate();
    }

    public void Enable()
    {
        if (settingHead.activeSelf)
        {
            settingHead.SetActive(false);
        }
        else
        {
            settingHead.SetActive(true);
        }
    }

    public void SoundChenge()
    {
        // Any nonzero value turns sound off to 0, and 0 turns it on to 1. The value then indexes
        // soundSprites.
        MainManager.mainManager.UpdateSoundOn(MainManager.mainManager.soundOn != 0 ? 0 : 1);

        SoundSpriteUpDate();
    }

    void SoundSpriteUpDate()
    {
        soundImage.sprite = soundSprites[MainManager.mainManager.soundOn];
    }

}
