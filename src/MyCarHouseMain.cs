/*
 * Subclass of Generic_MyCarHouseMain whose only member is a constructor calling the base.
 */
using UnityEngine;

public class MyCarHouseMain : Generic_MyCarHouseMain
{
	public MyCarHouseMain() : base()
	{
	}
}
