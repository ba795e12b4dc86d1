using System;

namespace GooglePlayGames
{
	/// <summary>
	/// 進捗報告用デリゲート。
	/// </summary>
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
