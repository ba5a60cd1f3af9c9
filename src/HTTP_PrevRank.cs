/*
 * Reuses HTTP_GetRank's parsing and getters, only prefixing its log output.
 */
using UnityEngine;

public class HTTP_PrevRank : HTTP_GetRank 
{
	#region Function
	public override void PrintData ()
	{
		Debug.Log("HTTP_PrevRank ReciveInfo");
		base.PrintData();
	}
	#endregion
}
