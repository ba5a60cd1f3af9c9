// Stand-in for the game server: the in-memory record of stubs/accounts.json. Field names are the
// keys of that file (matched case-insensitively); the record classes that go out in replies (cars,
// characters, items, skills, presents, invitations, ...) use the client's wire keys and numbers:
// carNo and characterNo are the client's index + 1, carAccel/carSpeed/carFuleCost are the
// client's level + 1, as the client's readers subtract 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

public partial class GameServer
{
	/// <summary>The whole file: server-wide data and the accounts.</summary>
	public class AccountStore
	{
		public ServerSettings server = new ServerSettings();
		public List<Account> accounts = new List<Account>();
		/// <summary>Versus matches between accounts (/play/game/finish with a versusAccountSeq).</summary>
		public List<Match> matches = new List<Match>();

		public static AccountStore Load(string path)
		{
			AccountStore store = JsonSerializer.Deserialize<AccountStore>(File.ReadAllText(path), ms_JsonOptions);
			if (store.server == null)
			{
				store.server = new ServerSettings();
			}
			if (store.accounts == null)
			{
				store.accounts = new List<Account>();
			}
			if (store.matches == null)
			{
				store.matches = new List<Match>();
			}
			foreach (Account account in store.accounts)
			{
				account.Complete();
			}
			return store;
		}

		public Account FindByUserId(string userId)
		{
			return accounts.Find(x => x.userId == userId);
		}

		public Account FindBySeq(long accountSeq)
		{
			return accounts.Find(x => x.accountSeq == accountSeq);
		}

		/// <summary>A first login of an unknown user: the starting car and driver, a few tires.</summary>
		public Account Register(string userId)
		{
			Account account = new Account();
			account.accountSeq = 1001;
			foreach (Account other in accounts)
			{
				account.accountSeq = Math.Max(account.accountSeq, other.accountSeq + 1);
			}
			account.userId = userId;
			account.nickname = string.Empty;
			account.pictureUrl = string.Empty;
			account.gold = 1000;
			account.tires = 5;
			account.Complete();
			Car car = new Car();
			car.carSeq = NextCarSeq();
			car.carNo = 1;
			car.isSelected = true;
			account.cars.Add(car);
			Character character = new Character();
			character.characterNo = 1;
			character.isSelected = true;
			account.characters.Add(character);
			accounts.Add(account);
			return account;
		}

		/// <summary>carSeq is unique across all accounts; the client reads it with GetInt in places, so it stays small.</summary>
		public long NextCarSeq()
		{
			long seq = 0;
			foreach (Account account in accounts)
			{
				foreach (Car car in account.cars)
				{
					seq = Math.Max(seq, car.carSeq);
				}
			}
			return seq + 1;
		}

		public long NextMatchNo()
		{
			long matchNo = 0;
			foreach (Match match in matches)
			{
				matchNo = Math.Max(matchNo, match.matchNo);
			}
			return matchNo + 1;
		}

		public Match FindMatch(long matchNo)
		{
			return matches.Find(x => x.matchNo == matchNo);
		}

		public long NextPresentSeq()
		{
			long seq = 0;
			foreach (Account account in accounts)
			{
				foreach (Present present in account.presents)
				{
					seq = Math.Max(seq, present.presentSeq);
				}
			}
			return seq + 1;
		}
	}

	/// <summary>Data that belongs to the server, not to one account.</summary>
	public class ServerSettings
	{
		/// <summary>True: /service/inspection/check fails (maintenance).</summary>
		public bool inspection;
		public string notice = string.Empty;
		public string noticeUrl = string.Empty;
		/// <summary>/setting/control: isRewardStart switches the trade-car event on.</summary>
		public bool isRewardStart;
		public bool isPointUseStart;
		public int chanceFirstTrophy = 15;
		public int chanceRetryTrophy = 10;
		/// <summary>Names the client knows: SendTire, RequestPresent, SendPresent.</summary>
		public List<Feature> features = new List<Feature>();
		/// <summary>Codes "001".."008": GiftTire, InviteFriend, Boast, GiftTrophy, PleaseTrophy, RequestVersus, LoadingTip, GiftTireToDormancyUser.</summary>
		public List<Message> messages = new List<Message>();
		/// <summary>Car numbers (index + 1) the game may show; /service/resource/carlist. Cars not listed are removed by the client.</summary>
		public List<int> openCars = new List<int>();
		public GrandPrix grandPrix = new GrandPrix();
		public List<DummyUser> dummyUsers = new List<DummyUser>();
		/// <summary>/user/car/compensate rows (trade-in values).</summary>
		public List<TradeValue> tradeValues = new List<TradeValue>();
		public int toolboxRetryCount;
		public long toolboxRebuyGoldAmt = 1000;
		public int maxTires = 6;
		/// <summary>One tire comes back every this many seconds while below maxTires.</summary>
		public int tireChargeSeconds = 480;
		/// <summary>The costs and rewards of the paths whose request carries no price.</summary>
		public Prices prices = new Prices();
		/// <summary>The ladder roulette: /ladder/roulette/resource and /ladder/roulette/result/get.</summary>
		public Roulette roulette = new Roulette();
	}

	/// <summary>
	/// The server's price table. Car and character numbers are the wire numbers (index + 1). The
	/// item prices, exchanges, trade prices and the dormancy gold are the client's own fixed
	/// numbers (Generic_ShopMain.eItemCost, Player.subOilCost, GoldMain, ShopTire,
	/// TradeCarPop.originPrice, Generic_HTTP.DormancyReward); the rest stand in for the game's data
	/// tables and should follow them.
	/// </summary>
	public class Prices
	{
		public List<CarPrice> cars = new List<CarPrice>();
		public List<ClassPrice> classes = new List<ClassPrice>();
		/// <summary>/shop/car/gacha draws one of these classes, each entry equally likely.</summary>
		public List<string> gotyaClasses = new List<string>();
		public List<SkillPrice> skills = new List<SkillPrice>();
		/// <summary>/shop/character/buy: trophies by characterNo - 1.</summary>
		public List<int> characterTrophy = new List<int>();
		public long randomCharacterGold;
		public long randomCharacterRebuyGold;
		/// <summary>/shop/item/buy and /play/item/buyuse, by itemCode 1-7.</summary>
		public List<ItemPrice> items = new List<ItemPrice>();
		public int maxItemCount = 9;
		/// <summary>/shop/gold/exchange and /shop/tire/exchange share the numbering.</summary>
		public List<Exchange> exchanges = new List<Exchange>();
		public List<PackagePrice> packages = new List<PackagePrice>();
		/// <summary>Added skills a car can have equipped at once.</summary>
		public int maxEquippedSkills = 2;
		/// <summary>The winner's /play/versus/reward (rewardFactor "1").</summary>
		public long versusWinGold;
		public long reviewGold;
		public long dormancyGold;
		public int grandPrixFirstTrophy;
	}

	public class CarPrice
	{
		public int carNo;
		/// <summary>/shop/car/buy.</summary>
		public long gold;
		/// <summary>/shop/car/unlockbuy.</summary>
		public int trophy;
		/// <summary>/shop/car/gacha, and with retry.</summary>
		public int gotya;
		public int gotyaRetry;
		/// <summary>The skill the car gets in its origin slot on reaching class S (skillType 1).</summary>
		public int originSkillNo;
	}

	public class ClassPrice
	{
		/// <summary>"C", "B", "A", "S" or "R".</summary>
		public string carClass;
		/// <summary>/user/car/upgrade into this class; 0 for C.</summary>
		public long upgradeGold;
		/// <summary>/user/car/tune in this class, by the tuning level before the tune (0-based); its length is the top level.</summary>
		public List<long> tuneGold = new List<long>();
		/// <summary>/shop/car/buyClass into this class; 0: not sold.</summary>
		public int buyTrophy;
		/// <summary>/shop/car/compensate into this class, before the trade-in value; 0: not sold.</summary>
		public int tradeTrophy;
	}

	public class SkillPrice
	{
		public int skillNo;
		/// <summary>1 a car's origin skill (not sold), 2 an added skill.</summary>
		public int skillType = 2;
		public long gold;
		public int trophy;
		public int maxLevel = 1;
		/// <summary>/skill/upgrade to level 2, 3, ... (the client's SkillData.GetUpgradeCost).</summary>
		public List<long> upgradeGold = new List<long>();
	}

	public class ItemPrice
	{
		public int itemCode;
		public long gold;
	}

	public class Exchange
	{
		public int exchangeNo;
		public int trophy;
		/// <summary>Gold given (gold exchange) or 0.</summary>
		public long gold;
		/// <summary>Tires given (tire exchange) or 0.</summary>
		public int tires;
	}

	public class PackagePrice
	{
		public int packageNo;
		/// <summary>1 trophies (cars resynced), 2 trophies (cars and drivers resynced), 3 gold.</summary>
		public int packageType;
		public long gold;
		public int trophy;
		/// <summary>Raises the selected car one class.</summary>
		public bool classUp;
		/// <summary>A driver given (characterNo), or 0.</summary>
		public int characterNo;
		public int tires;
	}

	public class Roulette
	{
		/// <summary>productTypeList: the points one spin of each roulette type costs.</summary>
		public List<RouletteType> types = new List<RouletteType>();
		public List<RouletteProduct> products = new List<RouletteProduct>();
	}

	public class RouletteType
	{
		/// <summary>1 special, 2 normal (the one the client spins), 3 trade.</summary>
		public int rouletteType;
		public int deductPoint;
	}

	public class RouletteProduct
	{
		public int productNo;
		public string productName;
		public int rouletteType;
		/// <summary>1 goods (listed by /ladder/roulette/winner/info), 2 gold, 3 trophies.</summary>
		public int productType;
		public string imgUrl = string.Empty;
		public int remainProductCount;
		/// <summary>The gold or trophies a win gives (the server's own, not read by the client).</summary>
		public long quantity;
	}

	public class Feature
	{
		public string featureName;
		public bool isEnable;
	}

	public class Message
	{
		public string code;
		public string message;
	}

	public class GrandPrix
	{
		/// <summary>"001" playing, "002" result soon, "003" result, "004" ended.</summary>
		public string status = "004";
		public string grandprixTitle = string.Empty;
		/// <summary>The car the grand prix is limited to (index + 1).</summary>
		public int carNo = 1;
	}

	public class DummyUser
	{
		public int carNo;
		public string carName;
		public int score;
		public string pictureUrl;
	}

	public class TradeValue
	{
		public string carClass;
		public int carClassTrophy;
		public int carAccel;
		public int carAccelTrophy;
		public int carSpeed;
		public int carSpeedTrophy;
		public int carSkill;
		public int carSkillTrophy;
		public int carFuleCost;
		public int carFuleCostTrophy;
	}

	public class Account
	{
		public long accountSeq;
		/// <summary>The Kakao user_id, a number kept as text; the client's gameServerUserID.</summary>
		public string userId;
		public string nickname;
		public string pictureUrl;
		/// <summary>userIds of friends who play (Kakao app friends).</summary>
		public List<string> friends = new List<string>();
		/// <summary>Kakao friends who do not play (the invite list).</summary>
		public List<SocialFriend> nonAppFriends = new List<SocialFriend>();

		public long gold;
		/// <summary>The paid currency (trophyCnt on the wire).</summary>
		public int trophies;
		public int tires;

		/// <summary>"normal", "blocked" (login fails SVC_1001) or "withdrawing" (login fails SVC_1002).</summary>
		public string state = "normal";
		/// <summary>For a blocked account: "yyyy-MM-dd HH:mm:ss" UTC; year 2100 or later means for ever.</summary>
		public string blockExpire = string.Empty;
		/// <summary>Accepts tires from friends (/setting/present/allow).</summary>
		public bool canPresent = true;
		public bool boastReject;
		public bool profileAgree;
		/// <summary>Sent as matchRejectFlag, which the client takes as "can be challenged".</summary>
		public bool versusAllow = true;
		public bool purchased;
		public bool isDormancy;
		public bool takeTrophy;
		public bool newWeek;
		public int friendInviteCnt;
		public int rivalWinCount;
		public long dormancyTireSendCnt;
		public int dormancyScore;
		public int ladderClassNo = 1;
		/// <summary>0: in no ladder group (user info isExistGroup false).</summary>
		public int ladderGroupNo;
		public int ladderPoint;
		/// <summary>0: the same class as now.</summary>
		public int lastWeekLadderClassNo;
		public bool ladderRewarded;
		public List<RoulettePrize> roulettePrizes = new List<RoulettePrize>();
		/// <summary>The random driver (/shop/character/random/buy), as characterNo, 0 for none.</summary>
		public int randomCharacterNo;
		public bool reviewRewarded;
		/// <summary>Store purchases registered with /shop/billing/raven/register.</summary>
		public List<Purchase> purchases = new List<Purchase>();

		public List<Car> cars = new List<Car>();
		public List<Character> characters = new List<Character>();
		public List<Item> items = new List<Item>();
		public List<Skill> skills = new List<Skill>();
		public List<Present> presents = new List<Present>();
		public List<Invitation> invitations = new List<Invitation>();

		/// <summary>This week's best scores: drive is gameMode "001", hurdle "002".</summary>
		public Scores thisWeek = new Scores();
		public Scores lastWeek = new Scores();
		public bool lastWeekRewarded;
		/// <summary>The record counters of /user/info/get (maxScore, playCount, item1Use, ...); missing ones are 0.</summary>
		public Dictionary<string, long> records = new Dictionary<string, long>();
		/// <summary>Best grand prix entry, or null for none.</summary>
		public GrandPrixScore grandPrixBest;
		public string grandPrixJoinDate = string.Empty;

		/// <summary>The token the last successful reply handed out.</summary>
		[JsonIgnore] public long token;
		/// <summary>Accounts this one sent a tire to (this run).</summary>
		[JsonIgnore] public HashSet<long> sentPresentTo = new HashSet<long>();
		/// <summary>When the next tire comes back; null while full.</summary>
		[JsonIgnore] public DateTime? tireChargeAt;
		/// <summary>The raceValue the last /play/game/start handed out.</summary>
		[JsonIgnore] public long raceValue;

		public void Complete()
		{
			friends = friends ?? new List<string>();
			nonAppFriends = nonAppFriends ?? new List<SocialFriend>();
			cars = cars ?? new List<Car>();
			characters = characters ?? new List<Character>();
			items = items ?? new List<Item>();
			skills = skills ?? new List<Skill>();
			presents = presents ?? new List<Present>();
			invitations = invitations ?? new List<Invitation>();
			thisWeek = thisWeek ?? new Scores();
			lastWeek = lastWeek ?? new Scores();
			records = records ?? new Dictionary<string, long>();
			roulettePrizes = roulettePrizes ?? new List<RoulettePrize>();
			purchases = purchases ?? new List<Purchase>();
			nickname = nickname ?? string.Empty;
			pictureUrl = pictureUrl ?? string.Empty;
		}

		/// <summary>The selected car, else the first one, else null.</summary>
		public Car SelectedCar()
		{
			foreach (Car car in cars)
			{
				if (car.isSelected)
				{
					return car;
				}
			}
			return cars.Count > 0 ? cars[0] : null;
		}

		public Character SelectedCharacter()
		{
			foreach (Character character in characters)
			{
				if (character.isSelected)
				{
					return character;
				}
			}
			return characters.Count > 0 ? characters[0] : null;
		}

		public Car FindCarBySeq(long carSeq)
		{
			return cars.Find(x => x.carSeq == carSeq);
		}

		public Car FindCarByNo(int carNo)
		{
			return cars.Find(x => x.carNo == carNo);
		}

		public Item FindItem(int itemCode)
		{
			return items.Find(x => x.itemCode == itemCode);
		}

		public Character FindCharacter(int characterNo)
		{
			return characters.Find(x => x.characterNo == characterNo);
		}

		/// <summary>The skill of that number on that car, of the given skillType (0: either).</summary>
		public Skill FindSkill(int skillNo, int carNo, int skillType)
		{
			foreach (Skill skill in skills)
			{
				if (skill.skillNo == skillNo && skill.carNo == carNo && (skillType == 0 || skill.skillType == skillType))
				{
					return skill;
				}
			}
			return null;
		}

		public int ItemCount(int itemCode)
		{
			Item item = FindItem(itemCode);
			return item != null ? item.itemCount : 0;
		}

		public void SetItemCount(int itemCode, int itemCount)
		{
			Item item = FindItem(itemCode);
			if (item == null)
			{
				item = new Item();
				item.itemCode = itemCode;
				items.Add(item);
			}
			item.itemCount = itemCount;
		}

		public Present FindPresent(long presentSeq)
		{
			return presents.Find(x => x.presentSeq == presentSeq);
		}
	}

	public class SocialFriend
	{
		public string userId;
		public string nickname;
		public string pictureUrl;
	}

	public class Car
	{
		public long carSeq;
		/// <summary>The client's car index + 1.</summary>
		public int carNo;
		/// <summary>"C", "B", "A", "S" or "R".</summary>
		public string carClass = "C";
		/// <summary>Tuning levels, the client's level + 1.</summary>
		public int carAccel = 1;
		public int carSpeed = 1;
		public int carFuleCost = 1;
		public bool isSelected;
	}

	public class Character
	{
		/// <summary>The client's driver index + 1 (1 = Driver_1).</summary>
		public int characterNo;
		public bool isSelected;
		public int characterType;
	}

	public class Item
	{
		/// <summary>1 BestOil, 2 Nos, 3 FrontSensor, 4 ToolBox, 5 OneShot, 6 Emergency, 7 Turbo, 8-12 toolbox items.</summary>
		public int itemCode;
		public int itemCount;
	}

	public class Skill
	{
		public int skillNo;
		/// <summary>The client's car index + 1.</summary>
		public int carNo;
		public int skillLevel = 1;
		/// <summary>"Y" equipped, "N" not.</summary>
		public string equipFlag = "N";
		/// <summary>1 origin slot, 2 addition slot (the client keeps only 2 from the list).</summary>
		public int skillType = 2;
	}

	public class Present
	{
		public long presentSeq;
		/// <summary>The sender; -1 for the publisher.</summary>
		public long accountSeq;
		/// <summary>"001" tires, "002" trophies, "003" gold.</summary>
		public string presentType = "001";
		public long presentQty = 1;
		/// <summary>"yyyy-MM-dd HH:mm:ss" UTC.</summary>
		public string recvDate;
	}

	public class Invitation
	{
		public string userId;
		/// <summary>"yyyy-MM-dd HH:mm:ss" UTC.</summary>
		public string inviteDate;
	}

	public class Scores
	{
		public int drive;
		public int hurdle;
	}

	public class GrandPrixScore
	{
		public int carNo;
		public int score;
		public int chacha;
		public string myRate = string.Empty;
		public int gold;
		public int carDestory;
		public int distance;
	}

	/// <summary>One versus challenge: accountSeq challenged versusAccountSeq and raced first.</summary>
	public class Match
	{
		public long matchNo;
		/// <summary>"001" drive, "002" hurdle.</summary>
		public string gameMode = "001";
		public long accountSeq;
		public long versusAccountSeq;
		public Run run = new Run();
		/// <summary>The challenged side's race, null until it is raced.</summary>
		public Run versusRun;
		/// <summary>"waiting" for the challenged side, "done" or "givenUp".</summary>
		public string state = "waiting";
		public bool rewarded;
		public bool versusRewarded;
		public string updateDate = string.Empty;
	}

	public class Run
	{
		public long score;
		public long gold;
		public long chacha;
		public long carDestroy;
		public long distance;
	}

	/// <summary>A store purchase: granted only on a confirmed store receipt, which no store here gives.</summary>
	public class Purchase
	{
		public long nonce;
		public string marketItemId;
		/// <summary>The friend a gift goes to, or 0.</summary>
		public long targetAccountSeq;
		/// <summary>"registered", "cancelled".</summary>
		public string state = "registered";
		public string registDate = string.Empty;
	}

	/// <summary>A roulette win of goods, as /ladder/roulette/winner/info lists it.</summary>
	public class RoulettePrize
	{
		public long rouletteResultSeq;
		public int productNo;
		public string productName;
		public string imgUrl = string.Empty;
		public int productType;
		public string productGetDate;
		public bool isAgree;
	}
}
