/*
 * Decides whether the tire-sending, present-request and present-sending features are switched on,
 * based on a server control list. Build replaces the container and adds one entry per recognized
 * feature name through MakeContentsData, and IsContentsActive then reads those entries. The
 * inherited active flag records whether any control data applies. It is cleared when the list is
 * null, empty or names no known feature. Features count as enabled by default; only a listed entry
 * whose flag is false turns one off.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventServerControlDataBase : EventDataBaseBase
{
	public enum eContentsName
	{
		SendTire,
		RequestPresent,
		SendPresent,
		MaxCount
	}

	public EventServerControlDataBase()
	{
	}

	public bool IsContentsActive(EventServerControlDataBase.eContentsName eContents)
	{
		// With no control data applied, every feature counts as enabled.
		if (!base.isEventActive)
		{
			return true;
		}
		// A feature the server did not list stays enabled.
		if (!this.m_Container.ContainsKey(eContents))
		{
			return true;
		}
		EventServerControlDataBase.ActiveContantsData activeContantsData = this.m_Container[eContents];
		return activeContantsData.m_IsEnable;
	}

	public void Build(NetRecive.ServerEventControl serverData)
	{
		base.isEventActive = true;
		this.m_Container = new Dictionary<EventServerControlDataBase.eContentsName, EventServerControlDataBase.ActiveContantsData>();
		if (serverData.serverControlList == null)
		{
			UnityEngine.Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList == null");
			base.isEventActive = false;
		}
		else if (serverData.serverControlList.Length == 0)
		{
			UnityEngine.Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList.Length == 0");
			base.isEventActive = false;
		}
		else if (!base.isEventActive)
		{
			UnityEngine.Debug.Log("EventServerDisableContentsDataBase() isEventActive == false");
		}
		else
		{
			for (int i = 0; i < serverData.serverControlList.Length; i++)
			{
				// A feature name matches when it equals an enum member's name exactly, so
				// "SendTire" maps to SendTire; unknown names are ignored.
				string featureName = serverData.controllistFeatureName(i);
				bool isEnable = serverData.controllistIsEnable(i);
				for (int j = 0; j < (int)EventServerControlDataBase.eContentsName.MaxCount; j++)
				{
					EventServerControlDataBase.eContentsName eContentsName = (EventServerControlDataBase.eContentsName)j;
					if (eContentsName.ToString() == featureName)
					{
						// If a feature is listed twice, MakeContentsData returns the existing
						// entry, so the later occurrence's flag wins.
						EventServerControlDataBase.ActiveContantsData activeContantsData = this.MakeContentsData(eContentsName);
						activeContantsData.m_IsEnable = isEnable;
						break;
					}
				}
			}
			// The data counts as active only if at least one listed name matched a known feature.
			if (this.m_Container.Count == 0)
			{
				base.isEventActive = false;
			}
		}
	}

	/// <summary>
	/// Returns the existing entry for the feature, or creates and registers one, so each feature
	/// has at most one entry.
	/// </summary>
	protected EventServerControlDataBase.ActiveContantsData MakeContentsData(EventServerControlDataBase.eContentsName eContents)
	{
		EventServerControlDataBase.ActiveContantsData activeContantsData = null;
		if (this.m_Container.ContainsKey(eContents))
		{
			activeContantsData = this.m_Container[eContents];
		}
		else
		{
			activeContantsData = new EventServerControlDataBase.ActiveContantsData();
			activeContantsData.m_eContentsName = eContents;
			this.m_Container.Add(eContents, activeContantsData);
		}
		return activeContantsData;
	}

	private Dictionary<EventServerControlDataBase.eContentsName, EventServerControlDataBase.ActiveContantsData> m_Container;

	public class ActiveContantsData
	{
		public ActiveContantsData()
		{
		}

		/// <summary>
		/// MaxCount marks an entry not yet tied to a feature.
		/// </summary>
		public EventServerControlDataBase.eContentsName m_eContentsName = EventServerControlDataBase.eContentsName.MaxCount;

		public bool m_IsEnable;
	}
}
