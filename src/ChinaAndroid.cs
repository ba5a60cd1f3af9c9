/*
 * Shows a title phase at full background opacity, counting m_ShowTime down while running and
 * calling NextPhase once it reaches zero.
 */
using UnityEngine;

// 차이나 0세대 버전에서만 동작.
public class ChinaAndroid : TitlePhase
{
	// 화면에 보여지는 시간 
	public float m_ShowTime = 0;
	
	protected override void Start () 
	{	
		base.Start();
		
		if(isShowWhenStart == true)	RunPhase();
	}
	
	void Update () 
	{
		if(isRun == false) return;

		m_ShowTime -= Time.deltaTime;
		
		if(m_ShowTime <= 0)
		{
			NextPhase();
		}
	}

	public override void RunPhase()
	{
		base.RunPhase();
		bg.alpha = 1f;
	}
}
