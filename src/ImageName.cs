using UnityEngine;

/// <summary>
/// 画像名クラス。
/// </summary>
public static class ImageName
{
	/// <summary>
	/// キャラクタ。
	/// </summary>
	public static class Character
	{
		/// <summary>
		/// 画像。 ex）chara_00.png
		/// </summary>
		public const string Image = "chara_";
		/// <summary>
		/// アイコン。 ex）chara_icon_00.png
		/// </summary>
		public const string Icon = "chara_icon_";
		/// <summary>
		/// アイコン（空）。 ex）chara_icon_empty.png
		/// </summary>
		public const string IconEmpty = "chara_icon_empty";
	}
}
