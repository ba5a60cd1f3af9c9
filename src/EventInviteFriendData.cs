/*
 * Describes one invite-friend reward tier: the invite count that earns it, its reward type, a
 * parameter whose meaning depends on that type, and a notification text. Init picks a localization
 * key for the type, then formats it with the parameter, either as an amount or as the name of a
 * car looked up by index. Tiers can be chained through subRewardData.
 */
using System;
using UnityEngine;

public class EventInviteFriendDefines
{
	public EventInviteFriendDefines()
	{
	}

	/// <summary>
	/// MaxCount serves both as the number of real types and as the unset default of m_InviteType.
	/// </summary>
	public enum eInviteType
	{
		Trophy,
		Gold,
		Item,
		Car,
		Tire,
		MaxCount
	}
}

[Serializable]
public class EventInviteFriendData
{
	public string rewardNotifyMessage
	{
		get
		{
			return this.m_RewardNotifyMessage;
		}
	}

	public int inviteCount
	{
		get
		{
			return this.m_InviteCount;
		}
	}

	public EventInviteFriendDefines.eInviteType inviteType
	{
		get
		{
			return this.m_InviteType;
		}
	}

	public object param
	{
		get
		{
			return this.m_Param;
		}
	}

	public EventInviteFriendData subRewardData
	{
		get
		{
			return this.m_SubInviteFriendData;
		}
		set
		{
			this.m_SubInviteFriendData = value;
		}
	}

	public void Init(int inviteCount, EventInviteFriendDefines.eInviteType inviteType, object param)
	{
		this.m_InviteCount = inviteCount;
		this.m_InviteType = inviteType;
		this.m_Param = param;
		// A type with no case here, such as MaxCount, leaves m_RewardTextID unset; the second
		// switch skips it too, so the message stays null.
		switch (inviteType)
		{
		case EventInviteFriendDefines.eInviteType.Trophy:
			this.m_RewardTextID = "EventReward3";
			break;
		case EventInviteFriendDefines.eInviteType.Gold:
			this.m_RewardTextID = "EventReward2";
			break;
		case EventInviteFriendDefines.eInviteType.Car:
			this.m_RewardTextID = "EventReward4";
			break;
		case EventInviteFriendDefines.eInviteType.Item:
			this.m_RewardTextID = "EventReward5";
			break;
		case EventInviteFriendDefines.eInviteType.Tire:
			this.m_RewardTextID = "EventReward1";
			break;
		}
		switch (inviteType)
		{
		case EventInviteFriendDefines.eInviteType.Trophy:
		case EventInviteFriendDefines.eInviteType.Gold:
		case EventInviteFriendDefines.eInviteType.Tire:
		{
			string rewardFormat = Localization.instance.Get(this.m_RewardTextID);
			// For these types param must hold a boxed int, or the unboxing throws
			// InvalidCastException; for example, Gold with 500 puts 500 into the text stored under
			// "EventReward2".
			this.m_RewardNotifyMessage = string.Format(rewardFormat, (int)this.m_Param);
			break;
		}
		case EventInviteFriendDefines.eInviteType.Car:
		{
			string rewardFormat = Localization.instance.Get(this.m_RewardTextID);
			// Here param is a car index; the car's name code is localized and inserted into the
			// reward text.
			CarDynamicData carDataByIndex = CarInfoManager.instance.GetCarDataByIndex((int)this.m_Param);
			string carName = Localization.instance.Get(carDataByIndex.carNameCode);
			this.m_RewardNotifyMessage = string.Format(rewardFormat, carName);
			break;
		}
		case EventInviteFriendDefines.eInviteType.Item:
			// Item rewards use the localized text as it stands, and param is not used in the
			// message.
			this.m_RewardNotifyMessage = Localization.instance.Get(this.m_RewardTextID);
			break;
		}
	}

	protected int m_InviteCount;

	protected EventInviteFriendDefines.eInviteType m_InviteType = EventInviteFriendDefines.eInviteType.MaxCount;

	protected object m_Param;

	protected string m_RewardTextID;

	protected string m_RewardNotifyMessage;

	protected EventInviteFriendData m_SubInviteFriendData;
}
