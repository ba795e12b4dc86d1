/*
 * Keeps one sound player across scene loads, reachable through the static soundManager field, with
 * one audio source for background music and one for effects. Both play methods check playSound
 * first.
 */
using UnityEngine;

public enum SE_TYPE
{
    push = 0,
    coin = 1,
    goal = 2,
    crush = 3,
}

/// <summary>
/// Plays the BGM and sound effects while sound is on. Kept across scene loads like MainManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Because this flag is static, the first instance to wake is kept, and every later copy, such
    /// as one in a reloaded scene, destroys itself.
    /// </summary>
    private static bool created = false;
    public static SoundManager soundManager;

    public bool playSound = true;

    [SerializeField]
    private AudioSource bgmSource;
    [SerializeField]
    private AudioSource seSource;
    [SerializeField]
    private AudioClip[] bgmClips;
    [SerializeField]
    private AudioClip[] seClips;

    private int bgmIndex;

    void Awake()
    {
        if (created == false)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;

            soundManager = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void BGMPlay(bool play)
    {
        BGMPlay(play, bgmIndex);
    }

    public void BGMPlay(bool play, int index)
    {
        // The index is stored before playSound is checked, so a later BGMPlay(true) replays this
        // track even if sound was off when it was chosen.
        bgmIndex = index;
        bgmSource.clip = bgmClips[index];

        if (play && playSound)
        {
            bgmSource.Play();
        }
        else
        {
            bgmSource.Stop();
        }
    }

    public void SEPlay(int index)
    {
        if (!playSound) return;

        seSource.PlayOneShot(seClips[index]);
    }
}
