/*
 * Shows a record score, either the run's result or CRSystem's total for it, and launches random
 * fireworks during the first two seconds. Each firework gets a random screen position and a small
 * random size change. The next one is then delayed 0.2 to 0.5 seconds. HideScore fades the score
 * widgets to zero and disables the collider.
 */
using UnityEngine;

public class NewRecord : MonoBehaviour
{
	UIWidget[] widgets;
	public GameObject fireworksParticleS, fireworksParticleB;
	public SortNumericSprite scoreSprite;
	public float targetAlpha = 1;
	
	float delayTime;
	float elapsedTime;
	float destroyTime;
	[HideInInspector] public bool m_bTotalRecord = false;
	
	void Start()
	{	
		if(m_bTotalRecord)
		{	
			scoreSprite.SetNumericSprite(CRSystem.instance.GetTotalScore(Player.instance.resultScore));
		}
		else
		{
			scoreSprite.SetNumericSprite(Player.instance.resultScore);
		}
	}

	void Update()
	{
		destroyTime += Time.deltaTime;
		// widgets stays null until HideScore runs, so fading starts only after that call.
		if(widgets != null)
		{
			foreach(UIWidget spr in widgets)
			{
				spr.alpha = Mathf.MoveTowards(spr.alpha, targetAlpha, Time.deltaTime * 10f);
			}
		}
		
		if(destroyTime < 2f)
		{
			elapsedTime += Time.deltaTime;
			// delayTime starts at 0, so the first firework spawns on the first frame.
			if(elapsedTime >= delayTime)
			{
				bool isBigMode = CustomRandom.Range(0, 2) == 1;
				
				GameObject obj = Instantiate(isBigMode ? fireworksParticleB : fireworksParticleS) as GameObject;
				GOStatic.SetParent(obj, gameObject);
				obj.transform.localPosition = new Vector3(CustomRandom.Range(-640f, 640f), CustomRandom.Range(-360f, 360f), -10);
				
				if(isBigMode)
				{
					float size = CustomRandom.Range(-0.01f, 0.01f);
					obj.particleEmitter.minSize += size;
					obj.particleEmitter.maxSize += size * 10f;
				}
				else
				{
					float size = CustomRandom.Range(-0.005f, 0.005f);
					obj.particleEmitter.minSize += size;
					obj.particleEmitter.maxSize += size * 10f;
				}
				
				elapsedTime = 0;
				delayTime = CustomRandom.Range(0.2f, 0.5f);
			}
		}
	}

	void HideScore()
	{
		widgets = scoreSprite.GetComponentsInChildren<UIWidget>();
		targetAlpha = 0;
		collider.enabled = false;
	}
}
