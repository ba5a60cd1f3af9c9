/*
 * Serializable event record that extends EventDataBaseBase with a settable event car ID.
 */
using System;
[Serializable]
public class EventTireGiftDataBase : EventDataBaseBase
{
	public EventTireGiftDataBase()
	{
	}

	public int eventCarID
	{
		get
		{
			return this.m_EventCarID;
		}
		set
		{
			this.m_EventCarID = value;
		}
	}

	protected int m_EventCarID;
}
