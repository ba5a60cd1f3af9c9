/*
 * Cycles a set of child sprites so only one is visible at a time, stepping backward from the last
 * child every targetTime seconds. Reset shows the last sprite and restarts the cycle, and an
 * interval of zero or less disables the component.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour
{
	private UISprite[]	spriteList;
	private int			index;
	private float		delayTime;
	private float		targetTime;

	void	Awake()
	{
		spriteList = GetComponentsInChildren<UISprite>();
	}
	
	void	Start()
	{
		Reset(0.2f);
	}
	
	void	Update() 
	{
		delayTime += Time.deltaTime;

		if( delayTime >= targetTime )
		{
			spriteList[index].alpha = 0;
			index--;

			if( index < 0 )
			{
				index = spriteList.Length - 1;
			}
			spriteList[index].alpha = 1;
			
			delayTime = 0;
		}
	}
	
	public void	Reset( float target)
	{
		foreach (UISprite sprite in spriteList)
		{
			sprite.alpha = 0;
		}
		
		index = spriteList.Length - 1;
		spriteList[index].alpha = 1;

		targetTime = target;

		enabled = (target > 0);
	}

	public void	SetTarget(float target)
	{
		targetTime = target;

		enabled = (target > 0);
	}
}
