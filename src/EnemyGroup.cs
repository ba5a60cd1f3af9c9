/*
 * Pools enemy cars and spawns them as the player travels. Start creates 30 hidden copies of each
 * of nine prefabs, and MakeEnemy hands them out round-robin per type. Update spawns whenever the
 * player's total travel passes nextGenerationPoint, then moves that point further.
 */
using UnityEngine;


public class EnemyGroup : MonoBehaviour 
{
	private static readonly int maxCount = 30;
	
	private int 		totalCreateEnemy 	= 0;
	
	/// <summary>
	/// Indexed by [type, copy]; enemyIndex holds the next copy to use for each type.
	/// </summary>
	private Enemy[,]	enemyList 			= new Enemy[9,maxCount];
	private int[]		enemyIndex 			= new int[9];
	
	
	private float		nextGenerationPoint	= 1f;
	
	private bool		isFirstEnemy = false;
	
	void	Start()
	{
		GameObject obj;
		for(int i=0;i<9;i++)
		{
			obj = ResourceByOption.Load("Car/Enemy_" + ((Enemy.eEnemyType)i).ToString()) as GameObject;
			for(int j=0; j<maxCount; ++j)
			{
				GameObject enemy = Instantiate(obj) as GameObject;
				enemyList[i,j] = enemy.GetComponentInChildren<Enemy>();
				GOStatic.SetParent(enemy, gameObject);
				
				enemyList[i,j].Create();
			}
		}
	}
	
	public void InitPreviewEnemy()
	{
		float startPoint = 0f;
		
		if( isFirstEnemy == true ) {
			return;
		}
		// Runs once and fills z 0 to 65 with cars 10 to 15 apart, keeping the player's lane empty.
		while(startPoint < 65f) {
			Enemy enemy = MakePreviewModeEnemy();
			enemy.mTrans.localPosition = new Vector3(enemy.mTrans.localPosition.x, enemy.mTrans.localPosition.y, startPoint);
			startPoint += CustomRandom.Range(10f, 15f);
		}
		isFirstEnemy = true;
	}

	void	Update()
	{
		Player player = Player.instance;
		if(player.isPause || player.isTutorial)
			return;
		if(player.resultObject != null) {
			if(NGUITools.GetActive(player.resultObject) || NGUITools.GetActive(player.resultTotalObject)) {
				return;
			}
		}
		
		int stagePhase = CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal ? player.stagePhase : player.stagePhase + 1;
		if(player.totalMoveLength >= nextGenerationPoint) {
			
			// Late in nitro (nitroDuration above 5.5 minus speed/100), up to three random cars
			// fill consecutive lanes. The next spawn comes 10 plus that count later.
			if(player.IsNitroState() && player.nitroDuration > (5.5f - player.speed*0.01f) ) {
				
				int count = 0;
				int random = CustomRandom.Range(0,5);
				for(int i=0;i<6;++i) {
					if(CustomRandom.Range(0,50) < 35) {
						MakeEnemy(CustomRandom.Range(0, 8), ((i+random)%5) -2);
						++count;
					}
					
					if(count >= 3) {
						break;
					}
				}
				nextGenerationPoint += 10f+count;
				
			} else {
				
				int lineKind = CustomRandom.Range(0, 5) - 2;
				Enemy enmey = SetEnemy(lineKind);
				if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal) {
					// The gap shrinks by at most 10. On Normal, phase 5 gives 38 - 4 = 34. Hard
					// uses phase + 1, so phase 5 gives 65 - int(3.6) = 62.
					nextGenerationPoint += 38f - Mathf.Clamp(((int)(stagePhase * 0.8f)), 0, 10);
				}
				else {
					nextGenerationPoint += 65f - Mathf.Clamp(((int)(stagePhase * 0.6f)), 0, 10);
				}
			}
			
		}
	}
	
	private Enemy MakePreviewModeEnemy()
	{
		int line = 0;
		Player player = Player.instance;
		
		while(true)
		{
			line = CustomRandom.Range(0, 5) - 2;
			if( line != player.currentLine)
				break;
		};

		return SetEnemy(line);
	}
	
	private Enemy SetEnemy(int _line)
	{
		Player player = Player.instance;
		
		int i = Mathf.Min(player.stagePhase, 2);
		Enemy enmey = MakeEnemy(CustomRandom.Range(i, i+3), _line);

		// From phase 1, a second car from index 5 up may join one lane to the left, wrapping: -1
		// becomes -2 and -2 becomes 2.
		if(player.stagePhase >= 1 && CustomRandom.Range(0,100) < (10 + player.stagePhase*2)) 
		{
			_line = ((_line + 6) % 5) - 2;
				
			MakeEnemy(5 + CustomRandom.Range(0,Mathf.Min(player.stagePhase, 4) ), _line);
		}
		
		return enmey;
	}
	
	private Enemy MakeEnemy(int idx, int _line)
	{
		// Nothing spawns while carList holds 30 or more cars; callers then get null.
		if(Car.carList.Count >= 30) {
			return null;
		}
		
		var enemy = enemyList[idx,enemyIndex[idx]];
		NGUITools.SetActive(enemy.gameObject, true);
		enemy.name = string.Format("{0}_{1:D4}",((Enemy.eEnemyType)idx).ToString(), totalCreateEnemy);
		
		enemy.Init(_line);
		
		// Wraps to 0 after maxCount, reusing the oldest copy of that type.
		enemyIndex[idx] = (enemyIndex[idx] + 1) % maxCount;
		
		totalCreateEnemy++;
		
		return enemy;
	}
}
