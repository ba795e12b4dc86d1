using UnityEngine;

/// <summary>
/// 検索カテゴリー
/// </summary>
public enum SearchCategory
{
    /// <summary>
    /// 評価順カテゴリー
    /// </summary>
    Rating = 1,

    /// <summary>
    /// 新規カテゴリー
    /// </summary>
    New = 2,

    /// <summary>
    /// 遊ばれている順カテゴリー
    /// </summary>
    Play = 3,

    /// <summary>
    /// 難易度カテゴリー
    /// </summary>
    Difficulty = 4,

    /// <summary>
    /// お気に入りカテゴリー
    /// </summary>
    Favorites = 5
}
