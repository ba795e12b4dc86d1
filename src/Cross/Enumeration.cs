using UnityEngine;

namespace Cross
{
    /// <summary>
    /// 広告設定のタグ。
    /// </summary>
    public enum AdSetting
    {
        /// <summary>
        /// 広告削除。
        /// </summary>
        None = -1,
        /// <summary>
        /// バナー広告
        /// </summary>
        BannerMediation = 1,
        /// <summary>
        /// 開始アドネットワーク。
        /// </summary>
        InitializeInterstitial = 2,
        /// <summary>
        /// リザルトアドネットワーク。
        /// </summary>
        ReslutInterstitial = 3,
        /// <summary>
        /// 終了アドネットワーク。
        /// </summary>
        ExitDialog = 4,
        /// <summary>
        /// 左アイコン広告。
        /// </summary>
        IconLeft = 5,
        /// <summary>
        /// 中アイコン広告。
        /// </summary>
        IconCenter = 6,
        /// <summary>
        /// 右アイコン広告。
        /// </summary>
        IconRight = 7,
        /// <summary>
        /// タイトルMORE広告。
        /// </summary>
        TitleMore = 8,
    }

    /// <summary>
    /// 共通のタグ。
    /// </summary>
    public enum CommonHistoryType
    {
        /// <summary>
        /// ステージ
        /// </summary>
        Stage = 1,
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        UserData = 2,
        /// <summary>
        /// リトライ回数
        /// </summary>
        Retry = 3,
        /// <summary>
        /// プレイ回数。
        /// </summary>
        PlayCount = 4,
    }

    /// <summary>
    /// JP is 0, so an unset CountryCode field reads as JP. US is 1.
    /// </summary>
    public enum CountryCode
    {
        /// <summary>
        /// 日本
        /// </summary>
        JP = 0,
        /// <summary>
        /// 米国
        /// </summary>
        US = 1,
    }
}
