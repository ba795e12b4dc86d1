/// <summary>
/// テーマ。
/// </summary>
public enum ThemeColor
{
	/// <summary>
	/// 青テーマ。
	/// </summary>
	Blue,
	/// <summary>
	/// 緑テーマ。
	/// </summary>
	Green,
	/// <summary>
	/// 赤テーマ。
	/// </summary>
	Red,
}
