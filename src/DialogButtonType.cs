using UnityEngine;

/// <summary>
/// ダイアログボタンタイプ。
/// </summary>
public enum DialogButtonType
{
	/// <summary>
	/// ボタン無し。
	/// </summary>
	None,
	/// <summary>
	/// Url。
	/// </summary>
	Url,
	/// <summary>
	/// アプリ終了。
	/// </summary>
	ApplicationQuit,
}
