using UnityEngine;

/// <summary>
/// ギミックタグ。
/// </summary>
public enum GimicType
{
	/// <summary>
	/// 床。
	/// </summary>
	floor = 0,
	/// <summary>
	/// 外周。
	/// </summary>
	outGround = 1,
	/// <summary>
	/// 壁。
	/// </summary>
	wall = 2,
	/// <summary>
	/// ブーストゾーン。
	/// </summary>
	boostZone = 3,
	/// <summary>
	/// 減速ブーストゾーン。
	/// </summary>
	decelerationBoostZone = 4,
	/// <summary>
	/// 道つくる壁
	/// </summary>
	MirageWall = 5,
	/// <summary>
	/// 道狭めゾーン
	/// </summary>
	NarrowZone = 6,
	/// <summary>
	/// 霧生成ゾーン
	/// </summary>
	UpperMistZone = 7,

	/// <summary>
	/// コイン。
	/// </summary>
	Coin = 8,

    /// <summary>
    /// テールパーティクル
    /// </summary>
    tailParticle = 9,
    /// <summary>
	/// お化け落下。
	/// </summary>
	fall = 10,
    /// <summary>
	/// 上昇壁。
	/// </summary>
	riseWall = 11,
    /// <summary>
    /// 病原体。
    /// </summary>
    bug = 12,
}
