/*
 * Switches a set of TweenAlpha components on and off together to make the roulette lights blink.
 * Start turns all of them off until AnimationStart is called.
 */
using UnityEngine;


public class GlobalRankingGotyaLightAnim : MonoBehaviour 
{
	//루렛의 알파값을 움직여줄 것들 (현재 반짝 반짝을 위해 )
	public TweenAlpha[] tweenalpha;

	#region MonoBehaviour

	void Start () 
	{
		AnimationStop ();
	}
	#endregion


	#region public function

	public void AnimationStart()
	{
		for( int i = 0; i < tweenalpha.Length; i++ )
		{
	         tweenalpha[i].enabled = true;
		}
	}
	public void AnimationStop ()
	{
		for( int i = 0; i < tweenalpha.Length; i++ )
		{
            tweenalpha[i].enabled = false;
			Debug.Log("/////////// animationStop");
		}
	}
	#endregion

	#region private function
	#endregion
}
