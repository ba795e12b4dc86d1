using UnityEngine;
using Cross;

/// <summary>
/// 送信用で使用される文字列定数クラス。
/// </summary>
public static class Post
{
    /// <summary>
    /// 端末ID。
    /// </summary>
    public const string DeviceId = "device_id";

	/// <summary>
	/// カテゴリーID。
	/// </summary>
	public const string CategoryId = "category_id";

    /// <summary>
    /// スタート番号。
    /// </summary>
    public const string StartNum = "start_num";

    /// <summary>
    /// エンド番号。
    /// </summary>
    public const string EndNum = "end_num";

    /// <summary>
    /// ステージID。
    /// </summary>
    public const string StageId = "stage_id";

    /// <summary>
    /// クリア状態。
    /// </summary>
    public const string ClearFlag = "clear_flag";

    /// <summary>
    /// 評価点数。
    /// </summary>
    public const string StarNum = "star_num";

    /// <summary>
    /// お気に入り状態。
    /// </summary>
    public const string FavoriteFlag = "favorite_flag";

    /// <summary>
    /// ユーザーパス。
    /// </summary>
    public const string UserPass = "user_pass";

    /// <summary>
    /// 国番号。
    /// </summary>
    public const string CountryCode = "country_code";

    /// <summary>
    /// ユーザー名。
    /// </summary>
    public const string UserName = "user_name";

    /// <summary>
    /// アイコンID。
    /// </summary>
    public const string IconId = "icon_id";

    /// <summary>
    /// レベル。
    /// </summary>
    public const string UserLevel = "user_level";

    /// <summary>
    /// ユーザーステータス１。
    /// </summary>
    public const string UserState01 = "user_state01";

    /// <summary>
    /// ユーザーステータス２。
    /// </summary>
    public const string UserState02 = "user_state02";

    /// <summary>
    /// ユーザーステータス３。
    /// </summary>
    public const string UserState03 = "user_state03";

    /// <summary>
    /// ユーザーステータス４。
    /// </summary>
    public const string UserState04 = "user_state04";

    /// <summary>
    /// ユーザーステータス５。
    /// </summary>
    public const string UserState05 = "user_state05";

    /// <summary>
    /// アプリバージョン。
    /// </summary>
    public const string AppVer = "app_ver";

    /// <summary>
    /// モデル。
    /// </summary>
    public const string Model = "model";

    /// <summary>
    /// コメント。
    /// </summary>
    public const string Comment = "comment";

    /// <summary>
    /// 問題文。
    /// </summary>
    public const string Problem = "problem";

    /// <summary>
    /// 削除フラグ。
    /// </summary>
    public const string DeleteFlag = "delete_flg";

    /// <summary>
    /// 難易度。
    /// </summary>
    public const string Difficulty = "difficulty";

    /// <summary>
    /// いいね数。
    /// </summary>
    public const string Ward = "ward";

    /// <summary>
    /// フィルタサイズ。
    /// </summary>
    public const string FilterSize = "fil_size";

    /// <summary>
    /// フィルタアイコン。
    /// </summary>
    public const string FilterIcon = "fil_icon";

    /// <summary>
    /// フィルタクリア。
    /// </summary>
    public const string FilterClear = "fil_clear";

    /// <summary>
    /// フィルタトライ。
    /// </summary>
    public const string FilterTry = "fil_try";
}
