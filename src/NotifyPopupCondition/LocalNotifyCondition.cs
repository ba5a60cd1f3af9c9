/*
 * Defines conditions that decide whether a notification popup may be shown. Each condition answers
 * Check and can record in Complate that the popup was shown. They read live counters and flags
 * from CRSystem, or per-key integers in PlayerPrefs where 0 generally means not yet shown and 1
 * means already shown. Keyed conditions reset their key in Init when a new period starts, so Init
 * has to run before Check. ConditionGroup joins its members with AND and calls Complate only when
 * every Check passes.
 */
using UnityEngine;
using System.Collections;


//=============================================================

namespace NotifyPopupCondition
{
    public class ConditionBase
    {
        /// <summary>
        /// The base check always passes, so a plain ConditionBase added to a group never blocks it.
        /// </summary>
        public virtual bool Check()
        {
            return true;
        }

        /// <summary>
        /// The base does nothing; subclasses override this to mark the popup as shown.
        /// </summary>
        public virtual void Complate()
        {
        }
    };

    public class OneDay : ConditionBase
    {
        protected string m_keyName;

        public void Init( string KeyName )
        {
            m_keyName = KeyName;
            // isNewDay is computed once, when NotifyPopupDatabase's singleton is first built.
            // Every OneDay key initialised after a date change in that session is therefore
            // cleared back to 0.
            if (NotifyPopupDatabase.instance.isNewDay)
            {
                PlayerPrefs.SetInt(m_keyName, 0);
            }
        }

        public override bool Check()
        {
            // A key that was never written defaults to 0, so a popup never completed counts as not
            // yet shown today.
            int nCheck = PlayerPrefs.GetInt(m_keyName, 0);
            if (nCheck == 0)
            {
                return true;
            }
            return false;
        }

        public override void Complate()
        {
            PlayerPrefs.SetInt( m_keyName, 1 );
        }
    };

    public class PlayCount : ConditionBase
    {
        protected int m_PlayCount;

        public void Init( int playCount )
        {
            m_PlayCount = playCount;
        }

        public override bool Check()
        {
            // Passes once playCount has reached the threshold. For example, a threshold of 3 fails
            // at 2 and passes at 3, 4 and beyond.
            if (CRSystem.instance.playCount >= this.m_PlayCount)
            {
                return true;
            }
            return false;
        }
    };

    public class TotalPlayCount : ConditionBase
    {
        protected int m_PlayCount;

        public void Init(int playCount)
        {
            m_PlayCount = playCount;
        }

        public override bool Check()
        {
            if ( CRSystem.instance.totalPlayCount >= this.m_PlayCount )
            {
                return true;
            }
            return false;
        }
    };

    public class LobbyFirstEnter : ConditionBase
    {
        public override bool Check()
        {
            // Passes only while the lobby init count is exactly 1, so it holds for that single
            // first entry and for no later one.
            if ( CRSystem.instance.lobbyInitCount == 1 )
            {
                return true;
            }
            return false;
        }
    };

    public class MyCarhouseFirstEnter : ConditionBase
    {
        public override bool Check()
        {
            if (CRSystem.instance.myCarHouseEnterCount == 1)
            {
                return true;
            }
            return false;
        }
    };

    public class NoneBuyUser : ConditionBase
    {
        public override bool Check()
        {
            if ( !CRSystem.instance.purchased )
            {
                return true;
            }
            return false;
        }
    };

    public class BuyUser : ConditionBase
    {
        public override bool Check()
        {
            if (CRSystem.instance.purchased)
            {
                return true;
            }
            return false;
        }
    };

    public class LastWeekRank : ConditionBase
    {
        /// <summary>
        /// KeyName marks the popup as shown this week. ClearKeyName makes sure KeyName is reset
        /// only once while newWeek stays true.
        /// </summary>
        protected string KeyName = "OpenedNewWeekPop";
        protected string ClearKeyName = "ClearOpenedNewWeekPop";

        public void Init()
        {
            // Outside a new week the clear flag is set back to 0, so the next new week will reset
            // KeyName again. Inside a new week, KeyName is reset only if the clear flag is still
            // 0, and then the flag is set. Later Init calls in the same week therefore keep
            // KeyName as it is.
            if ( !CRSystem.instance.newWeek )
            {
                PlayerPrefs.SetInt( ClearKeyName, 0 );
            }
            else
            {
                int nClear = PlayerPrefs.GetInt( ClearKeyName, 0 );
                if ( nClear == 0 )
                {
                    PlayerPrefs.SetInt( KeyName, 0 );
                    PlayerPrefs.SetInt( ClearKeyName, 1 );
                }
            }
        }

        public override bool Check()
        {
            // Fails whenever it is not a new week, whatever the stored flag says.
            if ( !CRSystem.instance.newWeek )
            {
                return false;
            }

            int nCheck = PlayerPrefs.GetInt(KeyName, 0);
            if (nCheck != 0)
            {
                return false;
            }
            return true;
        }

        public override void Complate()
        {
            PlayerPrefs.SetInt(KeyName, 1);
        }
    };

    public class InviteCountLess : ConditionBase
    {
        protected int m_InviteCount;

        public void Init(int inviteCount)
        {
            m_InviteCount = inviteCount;
        }

        public override bool Check()
        {
            if ( CRSystem.instance.inviteCount < m_InviteCount )
            {
                return true;
            }
            return false;
        }
    };

    public class DormancyUserEnter : ConditionBase
    {
        protected string m_KeyName;

        public void Init( string keyName )
        {
            m_KeyName = keyName;
            if ( CRSystem.instance.isDormancyRewardUser )
            {
                PlayerPrefs.SetInt( m_KeyName, 0 );
            }
        }

        public override bool Check()
        {
            // The default here is 1, unlike OneDay, so the check fails unless Init has written 0
            // for a dormancy reward user.
            int nCheck = PlayerPrefs.GetInt( m_KeyName, 1 );
            if ( nCheck != 0)
            {
                return false;
            }
            return true;
        }

        public override void Complate()
        {
            PlayerPrefs.SetInt(m_KeyName, 1);
        }
    };

    public class NewPresent : ConditionBase
    {
        public override bool Check()
        {
            if ( CRSystem.instance.newPresent )
            {
                return true;
            }
            return false;
        }

        public override void Complate()
        {
            // Completing clears the shared CRSystem flag, so this condition fails until newPresent
            // is set again.
            CRSystem.instance.newPresent = false;
        }
    };

    public class DailyTrophyEvent : ConditionBase
    {
        public override bool Check()
        {
            if (CRSystem.instance.takeTrophy)
            {
                return true;
            }
            return false;
        }

        public override void Complate()
        {
            CRSystem.instance.takeTrophy = false;
        }
    };

    public class AcceptAccessPoneBook : ConditionBase
    {
        public override bool Check()
        {
            // Passes only when the localisation system uses the phone book feature and access has
            // not yet been allowed.
            if ( !Glocalization.instance.system.usingPoneBookBase )
            {
                return false;
            }

            if ( !GamePrefs.instance.isAllowAccessPoneBook )
            {
                return true;
            }
            return false;
        }

        public override void Complate()
        {
        }
    }


    // 컨디션 묶음 == AND 조건이다...Array
    public class ConditionGroup
    {
        /// <summary>
        /// An untyped ArrayList; both loops in Check cast each element to ConditionBase.
        /// </summary>
        protected System.Collections.ArrayList m_ConditionArray = new System.Collections.ArrayList();

        public void AddCondition( ConditionBase condition )
        {
            m_ConditionArray.Add( condition );
        }

        public bool Check()
        {
            // The first pass stops at the first failing condition and calls no Complate, so a
            // failed group leaves every stored flag unchanged.
            foreach( ConditionBase condition in m_ConditionArray )
            {
                if ( !condition.Check() )
                {
                    return false;
                }
            }

            // Reached only when all checks pass. An empty group passes and completes nothing.
            foreach (ConditionBase condition in m_ConditionArray)
            {
                condition.Complate();
            }
            return true;
        }
    }
}
