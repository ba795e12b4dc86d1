using UnityEngine;

/// <summary>
/// ダイアログ特定区間データタグ。
/// </summary>
public enum DialogIfType
{
    /// <summary>
    /// バージョンUP。
    /// </summary>
    VersionUp = 1,
	/// <summary>
	/// ステージ。
	/// </summary>
	Stage,
}
