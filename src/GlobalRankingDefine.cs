/// <summary>
/// Declares the ranking enums: twenty class tiers from Legend_S down to Iron plus Unknown at -1,
/// the ways a user moves between classes, and three roulette request kinds.
/// </summary>
public class GlobalRankingDefine 
{
	//レートティア種別
	public enum eClassType
	{
		Unknown = -1,
		
		// 21/30制移行によるクラス区分変更
		Legend_S = 0,
		Legend_A,
		Legend_B,
		Legend_C,
		Diamond_A,
		Diamond_B,
		Diamond_C,
		Platinum_A,
		Platinum_B,
		Platinum_C,
		Gold_A,
		Gold_B,
		Gold_C,
		Silver_A,
		Silver_B,
		Silver_C,
		Bronze_A,
		Bronze_B,
		Bronze_C,
		Iron,
		
		MaxCount,
	}

	public enum eMoveClassType
	{
		UpgadeUser,
		DegradeUser,
		NormalUser,

		MaxCount
	}

	//ルーレット時のリクエスト種別
	public enum eRouletteType
	{
		SpecialGotya,
		NormalGotya,
		Trade,
		
		MaxCount
	}
}
