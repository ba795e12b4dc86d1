/*
 * Runs the app's start-up server session and ad helpers on the persistent manager. Its one-time
 * Initialize registers or logs the user in using a locally stored id. Static helpers load and show
 * an interstitial, or show a video ad by chance. Pausing, resuming or quitting reports the
 * referrer type again.
 */
using UnityEngine;
using Cross;
using Cross.Android;
using Cross.Android.Ad;
using Cross.WebService;
using System;

public class MainManagerC : MainManagerBase
{
	public const bool IsDebug = false;

    public static int CurrentDatabaseVersion;

    [SerializeField]
    private AdController banner;
    [SerializeField]
    private AdController interstitial;

    private float bannerTimer = 5;
    private bool bannerFlg;

    protected override void Initialize()
    {
        RegisterAndLogin();
    }

    private void InitializeRegister()
    {
    }

    private void OnRegisterFinish(int userId)
    {
    }

    private void RegisterAndLogin()
    {
        // Both delegates are declared before either is assigned, so each lambda can call the
        // other: login falls back to register when the server returns no id, and register logs in
        // after storing the new id.
        Action register = null;
        Action login = null;

        register = () =>
        {
            Cross.WebService.Service.UserRegister((u1) =>
            {
                // An empty register response ends the flow with nothing stored and no further
                // call.
                if (u1 == null || string.IsNullOrEmpty(u1.generateId)) return;

                if (string.IsNullOrEmpty(Utility.GenerateId))
                {
                    // 初回登録時のみ
                    InitializeRegister();
                }

                // Writing only when the id changes avoids rewriting the id file on every start.
                if (Utility.GenerateId != u1.generateId)
                {
                    Utility.GenerateId = u1.generateId;
                }

                login();
            });
        };

        login = () =>
        {
            Cross.WebService.Service.UserLogin((u1) =>
            {
                if (u1 == null || string.IsNullOrEmpty(u1.generateId))
                {
                    register();
                }
                else
                {
                    Cross.Service.RegisterReferrerType();

                    if (u1.userId > 0)
                    {
                        OnRegisterFinish(u1.userId);
                    }

                    Cross.WebService.Service.UpdateUserDailyHistory(null, null, null);
                }
            });
        };

        if (string.IsNullOrEmpty(Utility.GenerateId))
        {
            register();
        }
        else
        {
            login();
        }
    }

    private void BannerActive()
    {
        bannerFlg = true;
    }

    static MainManagerC()
    {
    }

    protected override void Update()
    {
        base.Update();
    }

    // interstitial広告
    /// <summary>
    /// インタースティシャルを取得する
    /// </summary>
    /// <returns>インタースティシャル</returns>
    public static AdController GetInterstitial()
    {
        if (Instance == null)
        {
            return null;
        }

        // Instance is typed as the base class, so the component lookup recovers the concrete
        // manager and its serialized interstitial; null is returned when either is missing.
        MainManagerC manager = Instance.GetComponent<MainManagerC>();
        if (manager == null || manager.interstitial == null)
        {
            return null;
        }

        return manager.interstitial;
    }

    /// <summary>
    /// インタースティシャルを読み込む
    /// </summary>
    public static void LoadInterstitial()
    {
        AdController ad = GetInterstitial();
        if (ad == null)
        {
            return;
        }

        ad.Load();
    }

    /// <summary>
    /// インタースティシャルを表示する
    /// </summary>
    public static void ShowInterstitial()
    {
        AdController ad = GetInterstitial();
        if (ad == null)
        {
            return;
        }

        ad.Show();
    }

    public static int UnityAdsJudge;
    public static void AdCheck(bool aa)
    {
        if (aa == true)
        {
            return;
        }
        else
        {
            Check();
            // Range with int bounds returns 0 to 100, so UnityAdsJudge works as a percent: a value
            // of 30 shows the ad for 30 of 101 outcomes, and the starting value of 0 never shows
            // it. The comparison uses whatever value Check has stored by this point.
            if (UnityEngine.Random.Range(0, 101) < UnityAdsJudge)
            {
                UnityAdsManager.Show(null);
            }

        }

    }

	/// <summary>
	/// Cached in a static field so that every Check passes the same delegate; it copies int02 of
	/// the first data row into UnityAdsJudge only when the response, the row and the value all
	/// exist.
	/// </summary>
	private static System.Action<Cross.WebService.Main> adsJudgeCallback;
    public static void Check()
    {
		if (adsJudgeCallback == null) {
			adsJudgeCallback = (m) => {
				if (m == null || m.data.Length == 0
					|| m.data[0] == null
					|| !(m.data [0].int02).HasValue) {
					return;
				}

				UnityAdsJudge = (int)m.data[0].int02;
			};
		}
		Cross.WebService.Service.LoadMain(adsJudgeCallback);
    }

    void OnApplicationPause(bool pause)
    {
        // Runs on both pause and resume, because the pause flag is ignored.
        Cross.Service.RegisterReferrerType(); // アプリを閉じたら実行
    }

    void OnApplicationQuit()
    {
        Cross.Service.RegisterReferrerType(); // アプリを閉じたら実行
    }
}
