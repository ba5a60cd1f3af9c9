/*
 * Holds the player's state for one grand prix event, refreshed from a server response.
 * UpdateServerData maps the server's status code onto eGrandPrixStatus and derives the inherited
 * active flag from that status. It then copies the car limit, title, rate, score and join date
 * into the properties below. The status starts as GrandPrixEnd until the first update sets it.
 */
using System;
[Serializable]
public class EventGrandPrixDataBase : EventDataBaseBase
{
	public enum eGrandPrixStatus
	{
		Playing,
		ReadyAnnouncementResult,
		AnnouncementResult,
		GrandPrixEnd,
		MaxCount
	}

	public EventGrandPrixDataBase()
	{
	}

	public void UpdateServerData(HTTP_GrandPrixInfo grandPrixInfo)
	{
		// An unrecognized status code leaves grandPrixStatus unchanged, so the active flag below
		// then follows the previous status, or the GrandPrixEnd starting value.
		switch (grandPrixInfo.status)
		{
		case "001":
			grandPrixStatus = eGrandPrixStatus.Playing;
			break;
		case "002":
			grandPrixStatus = eGrandPrixStatus.ReadyAnnouncementResult;
			break;
		case "003":
			grandPrixStatus = eGrandPrixStatus.AnnouncementResult;
			break;
		case "004":
			grandPrixStatus = eGrandPrixStatus.GrandPrixEnd;
			break;
		}
		// Only GrandPrixEnd marks the event inactive; Playing and both announcement states keep it
		// active.
		if (grandPrixStatus == eGrandPrixStatus.GrandPrixEnd)
		{
			isEventActive = false;
		}
		else
		{
			isEventActive = true;
		}
		carIndex = grandPrixInfo.limitCarNo;
		grandPrixName = grandPrixInfo.titleName;
		// Whether a record exists is judged by bestScore being non-null, while myBestScore is
		// taken from the separate score field.
		hasMyRecord = (grandPrixInfo.bestScore != null) ? true : false;
		myBestRate = grandPrixInfo.myRate;
		myBestScore = grandPrixInfo.score;
		lastRegistDate = grandPrixInfo.joinDate;
	}

	public int carIndex
	{
		get
		{
			return this.m_CarIndex;
		}
		set
		{
			this.m_CarIndex = value;
		}
	}

	public string grandPrixName
	{
		get
		{
			return this.m_GrandPrixName;
		}
		set
		{
			this.m_GrandPrixName = value;
		}
	}

	public EventGrandPrixDataBase.eGrandPrixStatus grandPrixStatus
	{
		get
		{
			return this.m_eGrandPrixStatus;
		}
		set
		{
			this.m_eGrandPrixStatus = value;
		}
	}

	public bool hasMyRecord
	{
		get
		{
			return this.m_HasMyRecord;
		}
		set
		{
			this.m_HasMyRecord = value;
		}
	}

	public string myBestRate
	{
		get
		{
			return this.m_MyBestRate;
		}
		set
		{
			this.m_MyBestRate = value;
		}
	}

	public int myBestScore
	{
		get
		{
			return this.m_MyBestScore;
		}
		set
		{
			this.m_MyBestScore = value;
		}
	}

	public string lastRegistDate
	{
		get
		{
			return this.m_LastRegistDate;
		}
		set
		{
			this.m_LastRegistDate = value;
		}
	}

	protected int m_CarIndex;

	protected string m_GrandPrixName;

	protected EventGrandPrixDataBase.eGrandPrixStatus m_eGrandPrixStatus = EventGrandPrixDataBase.eGrandPrixStatus.GrandPrixEnd;

	protected bool m_HasMyRecord;

	/// <summary>
	/// Best rate starts as the text "100" until UpdateServerData copies the server's myRate.
	/// </summary>
	protected string m_MyBestRate = "100";

	protected int m_MyBestScore;

	protected string m_LastRegistDate;
}
