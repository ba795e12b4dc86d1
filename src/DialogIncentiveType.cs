using UnityEngine;

/// <summary>
/// ダイアログインセンティブタイプ。
/// </summary>
public enum DialogIncentiveType
{
	/// <summary>
	/// テスト。
	/// </summary>
	Test = 1,
}
