/// <summary>
/// オーディオ。
/// </summary>
public enum Audio
{

   

	/// <summary>
	/// ゲーム画面BGM。
	/// </summary>
	BgmGame,
	/// <summary>
	/// タイトル画面BGM。
	/// </summary>
	BgmTitle,
	/// <summary>
	/// 音：全ボタン押下時。
	/// </summary>
	SeAllButton,
	/// <summary>
	/// 音：ミス時。
	/// </summary>
	SeDeath,
	/// <summary>
	/// 音：ベストスコア時。
	/// </summary>
	SeBestScore,
	/// <summary>
	/// 音：デイリーベスト時。
	/// </summary>
	SeDailyBest,
	
	/// <summary>
	/// Values are implicit, so BgmGame is 0 and BgmTitle is 1. Add new entries at the end so casts
	/// like (int)Audio.BgmTitle keep their meaning.
	/// </summary>
	BgmGame2,
	BgmGame3,
	
	SeLine,
	NewSeBigShadow1,
	NewSeBigShadow2,
	NewSeGasaGasa,
	SeFrog,
	SeBackRain,
	SeBackJungle,
}
