/*
 * Serializable event record that adds nothing to EventDataBaseBase.
 */
using System;
[Serializable]
public class EventPointGotyaDataBase : EventDataBaseBase
{
	public EventPointGotyaDataBase()
	{
	}
}
