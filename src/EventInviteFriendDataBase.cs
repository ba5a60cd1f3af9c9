/*
 * Collects the invite-friend reward tiers of one event in a list, finding them by invite count
 * through a linear search. It also carries a recycle flag and the last invite count that was
 * rewarded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EventInviteFriendDataBase : EventDataBaseBase
{
	public EventInviteFriendDataBase()
	{
	}

	public void AddData(EventInviteFriendData data)
	{
		// Invite count acts as a unique key: a second tier with the same count is dropped with a
		// warning, and the first is kept.
		EventInviteFriendData existing = this._GetDataByInviteCount(data.inviteCount);
		if (existing != null)
		{
			UnityEngine.Debug.LogWarning("Same is EventInviteFriendData inviteCount index");
		}
		else
		{
			this.m_DataContainer.Add(data);
		}
	}

	public EventInviteFriendData GetData(int inviteCount)
	{
		return this._GetDataByInviteCount(inviteCount);
	}

	/// <summary>
	/// Scans in insertion order and returns null when no tier has this count.
	/// </summary>
	private EventInviteFriendData _GetDataByInviteCount(int inviteCount)
	{
		foreach (EventInviteFriendData current in this.m_DataContainer)
		{
			if (current.inviteCount == inviteCount)
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by callers alter the tiers held here.
	/// </summary>
	public List<EventInviteFriendData> GetContainer()
	{
		return this.m_DataContainer;
	}

	public bool isRecycleEvent
	{
		get
		{
			return this.m_IsRecycleEvent;
		}
		set
		{
			this.m_IsRecycleEvent = value;
		}
	}

	public int lastRewardInviteCount
	{
		get
		{
			return this.m_LastRewardInviteCount;
		}
		set
		{
			this.m_LastRewardInviteCount = value;
		}
	}

	protected List<EventInviteFriendData> m_DataContainer = new List<EventInviteFriendData>();

	protected bool m_IsRecycleEvent;

	protected int m_LastRewardInviteCount;
}
