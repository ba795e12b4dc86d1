/// <summary>
/// センターエフェクトタイプ。
/// </summary>
public enum CenterEffectType
{
	/// <summary>
	/// ゴール時。
	/// </summary>
	goal,
    /// <summary>
    /// 警告時。
    /// </summary>
    waring,
}
