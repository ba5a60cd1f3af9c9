/*
 * Hands the ranking database's common data to the common panel and its user list to the scroll
 * list, passing the same group flag to both.
 */
using UnityEngine;

public class UIGlobalRankingMain : MonoBehaviour
{
  public UIGlobalRankUserScrollList m_UserScrollList;
  public UIGlobalRankCommon         m_RankCommon;

  public void Init( GlobalRankingDataBase globalRankingDB, bool isExistGroup )
  {
    m_RankCommon.Init( globalRankingDB.GetCommonData(), isExistGroup );
    m_UserScrollList.Init( globalRankingDB.GetUserDataList(), isExistGroup );
  }
}
