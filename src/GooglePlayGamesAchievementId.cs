using Cross;

/// <summary>
/// GooglePlayゲーム用アチーブメントID。
/// </summary>
public enum GooglePlayGamesAchievementId
{
	/// <summary>
	/// ローカルステージクリア＿50回。
	/// </summary>
	[EnumLabel("ACHIEVEMENT_ID_LOCAL_STAGE_CLEAR_50")]
	LocalStageClear50	= 50,
	/// <summary>
	/// ローカルステージクリア＿100回。
	/// </summary>
	[EnumLabel("ACHIEVEMENT_ID_LOCAL_STAGE_CLEAR_100")]
	LocalStageClear100	= 100,

	/// <summary>
	/// ユーザー別ステージクリア＿50回。
	/// </summary>
	[EnumLabel("ACHIEVEMENT_ID_USER_STAGE_CLEAR_50")]
	UserStageClear50	= 101,
	/// <summary>
	/// ユーザー別ステージクリア＿100回。
	/// </summary>
	[EnumLabel("ACHIEVEMENT_ID_USER_STAGE_CLEAR_100")]
	UserStageClear100	= 102,
	/// <summary>
	/// 【テスト用】ユーザー別ステージを作ってね。。
	/// </summary>
	[EnumLabel("ACHIEVEMENT_ID_STAGE_CREATE")]
	StageCreate	= 1,
}
