using UnityEngine;

/// <summary>
/// ダイアログタグ。1から始まる。
/// </summary>
public enum DialogId
{
	/// <summary>
	/// 初期化。
	/// </summary>
	Initialize = 1,
}
