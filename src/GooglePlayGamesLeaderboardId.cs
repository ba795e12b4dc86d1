using Cross;

/// <summary>
/// GooglePlayゲーム用リーダーボードID。
/// </summary>
public enum GooglePlayGamesLeaderboardId
{
	/// <summary>
	/// 【テスト用】ユーザー別ステージクリア数。
	/// </summary>
	[EnumLabel("LEADERBOARD_ID_USER_STAGE_CLEAR")]
	UserStageClear	= 0,
}
