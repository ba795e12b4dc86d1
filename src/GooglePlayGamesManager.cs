/*
 * Signs the player into Google Play Games through Unity's Social API and reports leaderboard
 * scores. SignIn sets the shared static flag only on success and runs the caller's action either
 * way; SignOut clears the flag.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Cross;
using GooglePlayGames.BasicApi;

//GooglePlayGameのマネージャー
public class GooglePlayGamesManager : SingletonDontDestroy<GooglePlayGamesManager>
{
    /// <summary>
    /// True only after a successful sign-in until SignOut.
    /// </summary>
    static public bool googlePlaySignIn = false;

    static public void Initialize(System.Action action)
    {
        SignIn(action);

    }

    //サインインする
    public static void SignIn(System.Action action)
    {
        // Activate makes Play Games the Social.Active platform, so Authenticate below goes through
        // it.
        PlayGamesPlatform.Activate();
		// The action runs even on failure, so callers continue without a signed-in user.
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("login: " + success);
            if(success)
            {
                googlePlaySignIn = true;
                action();   
            }
            else
            {
                action();
            }
		}); 
    }

    //サインアウトする

    public static void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        googlePlaySignIn = false;
    }

    //***スコアをGooglePlayリーダーボードに送信する処理****
    public static void GooglePlayScoreSet(int score,string id)
    {
        {
            //送信したときのコールバック
            System.Action<bool> sendScoreCallBack = (bool success) =>
            {
                Debug.Log("login: " + success);
                if(success)
                {
                    
                }

            };

            // ReportScore takes a long; the int widens without loss.
            long scoreSend = score;
            string key = id;

            //GooglePlayランキングに送信する
            Social.ReportScore(scoreSend, key, sendScoreCallBack);

        }
    }



}
