/*
 * Spawns pickups and obstacles ahead of the player from pooled instances, paced by the player's
 * total travelled distance. Start loads each prefab once, instantiates the pools under this object
 * and leaves them inactive. Each frame, Update compares Player.instance.totalMoveLength with a
 * threshold for each kind of item. When a threshold is crossed, it activates pooled items through
 * Item.Init and moves that threshold forward. In the normal play level it also places barricade
 * rows from stage phase 4 on. Checkpoint spacing comes from CarCalculation, and GetNextOilLength
 * reports progress between checkpoints.
 */
using UnityEngine;

public class ItemGroup : MonoBehaviour
{
	/// <summary>
	/// Coins placed per SetCoin call. coinList holds three such sets, so a set is reused only after
	/// two newer sets have been placed.
	/// </summary>
	const int ms_SetCoinCount = 5; // 화면에 5칸 노출 (info: 1개의 레인은 max 3개 나옴)
	const int ms_BombDrumMaxCount = 7;
	const int ms_BombGenStartStage = 13;

	/// <summary>
	/// Read by SetSpecialItem. It raises the gold threshold from 30 to 60 and stops the forced
	/// Nitro branch.
	/// </summary>
	BoolCrypto _firstNitro = new BoolCrypto();
	public bool firstNitro {
		get { return _firstNitro.Get(); }
		set { _firstNitro.Set(value); } }
	
	/// <summary>
	/// Ring buffer of coins, walked by coinStartIndex in steps of ms_SetCoinCount.
	/// </summary>
	Item[] coinList = new Item[ms_SetCoinCount * 3];
	/// <summary>
	/// One instance per type for the ten consecutive enum values starting at Gold10. Start and
	/// SetSpecialItem both index with the type value minus Gold10.
	/// </summary>
	Item[] specialItemList = new Item[10];
	Item[] speedUpList = new Item[3];
	Item[] barricadesList = new Item[5];

	Item[] bombList = new Item[ms_BombDrumMaxCount];
	int test0 = 0;
	int test1 = 0;
	int test2 = 0;
	int test3 = 0;
	
	

	/// <summary>
	/// Distance thresholds checked in DefaultUpdate. After each spawn they advance by a fixed step:
	/// coins +50, special items +300, speed-ups +500.
	/// </summary>
	float nextGenerationCoinPoint = 37.5f;
	float nextGenerationSpecialItemPoint = 100f;
	/// <summary>
	/// This default is replaced in Start by the phase-0 checkpoint distance minus 65.
	/// </summary>
	FloatCrypto _nextGenerationOil = new FloatCrypto(1085f);
	float nextGenerationSpeedUpPoint = 700f;
	
	float lastPoint = 0;
	FloatCrypto _oilAdded = new FloatCrypto(150);

	float nextGenerationOil // 주유기 생성 거리
	{
		get { return _nextGenerationOil.Get(); }
		set { _nextGenerationOil.Set(value); }
	}
	
	float OilAdded
	{
		get { return _oilAdded.Get(); }
		set { _oilAdded.Set(value); }
	}


	Item oilItem;
	Item oilSpots;
	IntCrypto _checkPoint = new IntCrypto();
	/// <summary>
	/// First slot of the next coin set. It cycles 0, 5, 10, 0.
	/// </summary>
	int coinStartIndex = 0;
	/// <summary>
	/// Starting at 0 places the first barricade row on the first normal-mode frame with stagePhase
	/// 4 or more.
	/// </summary>
	float nextGenerationBarricades = 0f;
	
	/// <summary>
	/// Distance at which the last checkpoint spawned. It is 0 before the first one, and it is the
	/// lower bound of the segment GetNextOilLength measures.
	/// </summary>
	float prevOilPosition;

	public int checkPoint // 상단 정보창에 표시될 값
	{
		get { return _checkPoint.Get(); }
		set { _checkPoint.Set(value); }
	}
	
	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < coinList.Length; i++)
		{
			string name = Item.eItemType.Coin.ToString();
			GameObject obj = ResourceByOption.Load("Prefabs/Item_" + name) as GameObject;
			GameObject item = Instantiate(obj) as GameObject;
			coinList[i] = item.GetComponentInChildren<Item>();
			GOStatic.SetParent(item, gameObject);
			NGUITools.SetActive(item, false);
			coinList[i].gameObject.name = "Coin" + i;
		}

		for(int i = 0; i < specialItemList.Length; i++)
		{
			// Casts i plus the Gold10 value to the enum, so each slot loads the prefab named after
			// that type.
			string name = ((Item.eItemType)(i + (int)Item.eItemType.Gold10)).ToString();
			GameObject obj = ResourceByOption.Load("Prefabs/Item_" + name) as GameObject;
			GameObject item = Instantiate(obj) as GameObject;
			specialItemList[i] = item.GetComponentInChildren<Item>();
			GOStatic.SetParent(item, gameObject);
			NGUITools.SetActive(item, false);
		}

		string item_name = Item.eItemType.Oil.ToString();
		GameObject item_obj = ResourceByOption.Load("Prefabs/Item_" + item_name) as GameObject;
		GameObject item_target = Instantiate(item_obj) as GameObject;
		oilItem = item_target.GetComponentInChildren<Item>();
		GOStatic.SetParent(item_target, gameObject);
		NGUITools.SetActive(item_target, false);

		// 스피드업
		item_name = Item.eItemType.SpeedUp.ToString();
		item_obj = ResourceByOption.Load("Prefabs/Item_" + item_name) as GameObject;
		for(int i = 0; i < speedUpList.Length; i ++)
		{
			GameObject target = Instantiate(item_obj) as GameObject;
			speedUpList[i] = target.GetComponentInChildren<Item>();
			GOStatic.SetParent(target, gameObject);
			NGUITools.SetActive(target, false);
		}

		// 바리케이드
		item_name = Item.eItemType.Barricades.ToString();
		item_obj = ResourceByOption.Load("Prefabs/Item_" + item_name) as GameObject;
		for(int i = 0; i < barricadesList.Length; i ++)
		{
			GameObject target = Instantiate(item_obj) as GameObject;
			barricadesList[i] = target.GetComponentInChildren<Item>();
			GOStatic.SetParent(target, gameObject);
			NGUITools.SetActive(target, false);
			barricadesList[i].gameObject.name = "Barricades" + i;
		}

		// 첫 주유기 한번에 
		nextGenerationOil = CarCalculation.CheckpointDistance(0);
		nextGenerationOil -= 65f;
		
		Resources.UnloadUnusedAssets();
	}

	void Update()
	{
		Player player = Player.instance;
		// While paused or in the tutorial nothing spawns, and no threshold advances.
		if (player.isPause || player.isTutorial)
			return;

		DefaultUpdate();
		if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
		{
			NormalModeUpdate();
		}
	}

	void NormalModeUpdate()
	{
		Player player = Player.instance;
		if(player.stagePhase >= 4 && player.totalMoveLength >= nextGenerationBarricades)
		{
			// 바리케이드
			SetBarricades();
			// The phase term grows 10 per phase above 4 and is capped at 400. At phase 14 it
			// subtracts 100, setting the threshold to totalMoveLength + 700.
			nextGenerationBarricades = player.totalMoveLength + 800f - Mathf.Clamp((int)((player.stagePhase - 4) * 10f), 0, 400);
		}
	}
	
	void DefaultUpdate()
	{
		Player player = Player.instance;
		// Each check spawns at most once per frame. If distance jumps past several steps, later
		// frames catch up one step at a time.
		if(player.totalMoveLength >= nextGenerationCoinPoint)
		{
			// 코인
			SetCoin();
			nextGenerationCoinPoint += 50;
		}
		if(player.totalMoveLength >= nextGenerationSpecialItemPoint)
		{
			// 황금 코인, 자석, 유령
			SetSpecialItem();
			nextGenerationSpecialItemPoint += 300;
		}
		if(player.totalMoveLength >= nextGenerationOil)
		{
			// 주유기
			SetCheckPoint();
			// Saved before the threshold advances, so GetNextOilLength measures from the
			// checkpoint just spawned.
			prevOilPosition = nextGenerationOil;
			checkPoint = CarCalculation.CheckpointPoint(player.stagePhase);
			// The spacing to the next checkpoint uses the following phase's distance.
			nextGenerationOil += CarCalculation.CheckpointDistance(player.stagePhase + 1);
		}
		if(player.totalMoveLength >= nextGenerationSpeedUpPoint)
		{
			// 스피드업
			SetSpeedUpItem();
			nextGenerationSpeedUpPoint += 500;
		}


	}
	void SetCoin()
	{
		// One lane from -2 to 2 is shared by the whole set; i gives each coin its position index.
		int line = CustomRandom.Range(0, 5) - 2;
		for(int i = 0; i < ms_SetCoinCount; i++)
		{
			Item target = coinList[i + coinStartIndex];
			NGUITools.SetActive(target.gameObject, true);
			target.Init(line, i);
		}

		// With 15 slots and sets of 5 the start goes 0, 5, 10 and back to 0, so the oldest set is
		// overwritten.
		coinStartIndex = (coinStartIndex + ms_SetCoinCount) % coinList.Length;
	}

	void GenerationBomb()
	{
		Player player = Player.instance;
		// Count grows by 1.5 per phase from phase 13 and is clamped to 1..7. Phase 13 gives 2,
		// phase 15 gives 5, and phase 10 gives -2, which clamps to 1.
		int count = (int)((player.stagePhase - ms_BombGenStartStage) * 1.5f) + 2;
		count = Mathf.Clamp(count, 1, bombList.Length);

		int line = CustomRandom.Range(0, 5);
		int shift = 0;
		for(int i = 0; i < count; i++)
		{
			SetBomb(line - 2, i);
			// At lane 0 the next lane is 1, and at lane 4 it is 3. The shift set there is added to
			// every later middle-lane step.
			if(line == 0)
			{
				line = 1;
				shift = 2;
			}
			else if(line == 4)
			{
				line = 3;
				shift = -2;
			}
			else
			{
				line = (line + (CustomRandom.Range(0, 2) == 1 ? -1 : 1) + shift) % 5;
			}
		}
	}
	
	void SetCheckPoint()
	{
		NGUITools.SetActive(oilItem.gameObject, true);
		// The oil item always appears on lane 0 with index 0.
		oilItem.Init(0, 0);
	}
	
	Item SetSpecialItem()
	{
		Item.eItemType type = Item.eItemType.Gold10;
		Item returnValue = null;
		
		int randNumGen = CustomRandom.Range(0, 100);
		// A roll below the threshold picks a gold coin. Otherwise Nitro is forced, or an
		// ability-weighted pick is made.
		int thresHold = firstNitro ? 60 : 30;

		if (randNumGen < thresHold)
		{
			// The gold tiers are cumulative bounds that grow with phase and are capped at 5, 30
			// and 60. At phase 2: half 1.5, full 16.5, mega 34.5. Then rnd 0–1 gives Gold50, 2–16
			// Gold30, 17–34 Gold20, and anything else Gold10.
			float stage = Player.instance.stagePhase;
            float half = (stage + 1) * 0.5f;
            half = Mathf.Min(half, 5);
            float full = (stage + 1) * 5;
            full = Mathf.Min(full, 25);
            full += half;
            float mega = (stage + 1) * 6;
            mega = Mathf.Min(mega, 30); 
            mega += full;

			int rnd = CustomRandom.Range(0, 100);
            type = Item.eItemType.Gold10;
            if (rnd < half)
            {
                type = Item.eItemType.Gold50;
            }
            else if (rnd < full)
            {
                type = Item.eItemType.Gold30;
            }
            else if (rnd < mega)
            {
                type = Item.eItemType.Gold20;
            }
		}
		else if(firstNitro == false && Player.instance.IsNitroState() == false)
		{
			// Until firstNitro is set, a non-gold roll gives Nitro unless the player is already in
			// nitro.
			type = Item.eItemType.Nitro;
		}
		else
		{
			PlayerAbility ab = Player.instance.Ability;
			
			#region
			// Every item starts at weight 25. An item with a positive rate gains rate*100. An item
			// without one loses rateStandard*100, which is the summed rates spread over the items
			// lacking a rate. Example: bumper 0.2 and the rest 0 give rateStandard about 0.0667,
			// and the others drop by the truncated 6. The weights are then 45, 19, 19, 19, total
			// 102.
			float rateSum           = ab.m_ItemGetBumperRate + ab.m_ItemGetMagnetRate + ab.m_ItemGetShadowRate + ab.m_ItemGetNitroRate;
			int itemCount           = 0;
			itemCount += (ab.m_ItemGetBumperRate > 0f ? 1 : 0);
			itemCount += (ab.m_ItemGetMagnetRate > 0f ? 1 : 0);
			itemCount += (ab.m_ItemGetShadowRate > 0f ? 1 : 0);
			itemCount += (ab.m_ItemGetNitroRate > 0f ? 1 : 0);
			
			float rateStandard          = rateSum / (4 - itemCount);
			
			int bumperRange             = 25;
			int magnetRange             = 25;
			int shadowRange             = 25;
			int nitroRange              = 25;

			bumperRange += (int)(ab.m_ItemGetBumperRate > 0f ? ab.m_ItemGetBumperRate * 100f : (- rateStandard) * 100f);
			magnetRange += (int)(ab.m_ItemGetMagnetRate > 0f ? ab.m_ItemGetMagnetRate * 100f : (- rateStandard) * 100f);
			shadowRange += (int)(ab.m_ItemGetShadowRate > 0f ? ab.m_ItemGetShadowRate * 100f : (- rateStandard) * 100f);
			nitroRange += (int)(ab.m_ItemGetNitroRate > 0f ? ab.m_ItemGetNitroRate * 100f : (- rateStandard) * 100f);
			


			int randomMaxValue = bumperRange + magnetRange + shadowRange + nitroRange;
			// The weights become cumulative upper bounds for the roll. In the example above these
			// are 45, 64, 83 and 102.
			magnetRange += bumperRange;
			shadowRange += magnetRange;
			nitroRange += shadowRange;
			#endregion
			
			// While nitro or shadow is active, rolls that land on Nitro or Shadow are redrawn, so
			// only Bumper or Magnet can come out.
			while(true)
			{
				int rnd = CustomRandom.Range(0, randomMaxValue);

				if(bumperRange > rnd)
				{
					type = Item.eItemType.Bumper;
				}
				else if(magnetRange > rnd)
				{
					type = Item.eItemType.Magnet;
				}
				else if(shadowRange > rnd)
				{
					type = Item.eItemType.Shadow;
				}
				else
				{
					type = Item.eItemType.Nitro;
				}
					
				// 니트로/파도 연속 방지
				if(Player.instance.IsNitroState() || Player.instance.shadowDuration > 0)
				{
					if(type == Item.eItemType.Nitro || type == Item.eItemType.Shadow)
						continue;
				}
	
				break;
			}
		}
		
		// The single pooled instance of the chosen type is moved to a random lane from -2 to 2.
		returnValue = specialItemList[(int)type - (int)Item.eItemType.Gold10];
		NGUITools.SetActive(returnValue.gameObject, true);
		returnValue.Init(CustomRandom.Range(0, 5) - 2, 0);
		
		return returnValue;
	}
	
	void SetSpeedUpItem()
	{
		// Lanes step by 2 from a start of 0 or 1. Start 0 places three items on lanes -2, 0, 2.
		// Start 1 places two items on lanes -1 and 1.
		int satrtLine = CustomRandom.Range(0, 2);
		int idx = 0;
		for(int i = satrtLine; i < speedUpList.Length * 2 && i < 5; i += 2)
		{
			Item target = speedUpList[idx];
			NGUITools.SetActive(target.gameObject, true);
			target.Init(i - 2, 0);
			idx ++;
		}
	}
	
	void SetBarricades()
	{
		// All five barricades share one random lane, with indices 0 to 4.
		int line = CustomRandom.Range(0, 5) - 2;

		for(int i = 0; i < barricadesList.Length; i ++)
		{
			Item target = barricadesList[i];
			NGUITools.SetActive(target.gameObject, true);
			target.Init(line, i);
		}
	}
	
	void SetOilSpots()
	{
		int line = CustomRandom.Range(0, 5) - 2;
		
		NGUITools.SetActive(oilSpots.gameObject, true);
		oilSpots.Init(line, 0);
	}
	
	void SetBomb(int line, int idx)
	{
		NGUITools.SetActive(bombList[idx].gameObject, true);
		bombList[idx].Init(line, idx);
	}

	public float GetNextOilLength()
	{
		// Fraction of the way from the last checkpoint to the next. For example, prev 1000, next
		// 1600 and distance 1300 give 0.5.
		return (Player.instance.totalMoveLength - prevOilPosition) / (nextGenerationOil - prevOilPosition);
	}
}
