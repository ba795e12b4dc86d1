using UnityEngine;

/// <summary>
/// インタラクション時カメライベント、インターフェース。
/// </summary>
public interface ICameraEvent
{
	/// <summary>
	/// ホバー時。
	/// </summary>
	void OnHover();
	/// <summary>
	/// リリース時。
	/// </summary>
	void OnRelease();
	/// <summary>
	/// タッチ時。
	/// </summary>
	void OnTouch();
}
