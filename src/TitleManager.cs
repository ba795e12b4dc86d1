/*
 * Forwards title screen button events: GameStart, Plus and Rate call the matching MainManager
 * methods, PushSoundPlay plays sound effect 0, Test only logs, and Help and Setting do nothing.
 */
using UnityEngine;

using Cross;

/// <summary>
/// タイトルマネージャー
/// </summary>
public class TitleManager : MonoBehaviour
{
    [SerializeField]
    GameObject startTapText;

	// Use this for initialization
	void Start ()
    {
    }

    void Update()
    {
    }
    
    public void Test()
    {
        Debug.Log("ssdfsdfsd");
    }
    public void GameStart()
    {
        MainManager.mainManager.StageStart();
    }
    public void Plus()
    {
        MainManager.mainManager.Plus();
    }
    public void Rate()
    {
        MainManager.mainManager.Rate();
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
