/*
 * Builds one row per GlobalRankingUserData under a UIGrid. Each row is tagged as promoting,
 * demoting or staying by comparing its rank with the player's class thresholds. The grid is then
 * shifted so the player's own row sits near the panel centre. Each frame, Update activates only
 * the rows within one and a half clip heights of that offset centre. Both the shift and the
 * clipping read myRankData, so with isExistGroup true the list must contain an entry with m_IsMe
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGlobalRankUserScrollList : MonoBehaviour
{
	public GameObject RankingUnit;
		
	public UILabel defaultLabel;

	/// <summary>
	/// Every row created, in creation order. Update walks this list each frame. With an empty list,
	/// myRankData is never read.
	/// </summary>
	private List<UIGlobalRankUserUnit> clipping_unitlist = new List<UIGlobalRankUserUnit>();
	private GlobalRankingUserData myRankData;
	public UIPanel scrollPanel;
	
	public void Init(List<GlobalRankingUserData> dataList, bool isExistGroup)
    {
        if (isExistGroup)
        {
            GlobalRankingCommonData l_CommonData = GlobalRankingDataBase.instance.GetCommonData();
            GlobalRankingClassData l_userClassData = GlobalRankingDataBase.instance.GetClassData(l_CommonData.m_eClassType);            
            // Cleared so an entry from an earlier call is never used. The loop keeps the last
            // entry marked m_IsMe.
            myRankData = null;
            float cellHeight = this.GetComponent<UIGrid>().cellHeight;
            foreach (GlobalRankingUserData data in dataList)
            {

                UIGlobalRankUserUnit unit;
                unit = this._CreateUnit();
                // Every row is judged against the thresholds of the player's own class.
                GlobalRankingDefine.eMoveClassType l_eMoveType = CompareGlobalRank(data, l_userClassData);
                unit.Init(data, l_eMoveType);
                if (data.m_IsMe == true)
                {
                    myRankData = data;
                }
                clipping_unitlist.Add(unit);
                
            }
            NGUITools.SetActive(this.defaultLabel.gameObject, false);

            // Reposition lays the rows out cellHeight apart, and the shift below relies on that
            // spacing.
            this.GetComponent<UIGrid>().Reposition();

            //가운디 점 포지션 설정
            Vector3 l_originPosition = this.GetComponent<UIGrid>().transform.localPosition;
            l_originPosition.y -= 72.969f;
            // Raises the grid by (rank - 1) rows on top of a fixed downward shift, bringing the
            // player's row to where the first row started. Example: rank 5 with cellHeight 100
            // raises the grid by 400.
            this.GetComponent<UIGrid>().transform.localPosition = new Vector3(l_originPosition.x, l_originPosition.y +((myRankData.m_Rank - 1) * cellHeight), l_originPosition.z);
        }
        else
        {
            //출력할 유저가 없다.
        }

	}

    private void OnPopupExit()
    {
        UIGlobalRankingPopup.ms_Instance.OnExit();
    }

    /// <summary>
    /// Upgrade is tested first, and a threshold of 0 or less disables that direction. Example: with
    /// up range 10 and down range 90, rank 7 is UpgadeUser, rank 95 is DegradeUser and rank 50 is
    /// NormalUser.
    /// </summary>
    public GlobalRankingDefine.eMoveClassType CompareGlobalRank(GlobalRankingUserData userData, GlobalRankingClassData classData)
    {
        GlobalRankingDefine.eMoveClassType l_eMoveClass = GlobalRankingDefine.eMoveClassType.MaxCount;
        if (userData.m_Rank <= classData.m_UpGradeRange && classData.m_UpGradeRange > 0)
        {
            l_eMoveClass = GlobalRankingDefine.eMoveClassType.UpgadeUser;
        }
        else if(userData.m_Rank >= classData.m_DownGradeRange && classData.m_DownGradeRange > 0)
        {
            l_eMoveClass = GlobalRankingDefine.eMoveClassType.DegradeUser;
        }
        else
        {
            l_eMoveClass = GlobalRankingDefine.eMoveClassType.NormalUser;
        }
        return l_eMoveClass;
    }

	private UIGlobalRankUserUnit _CreateUnit()
	{
        // This starting position is replaced when Init calls UIGrid.Reposition.
        GameObject _Unit = Instantiate(this.RankingUnit) as GameObject;
		_Unit.transform.parent = this.transform;
		_Unit.transform.localScale = new Vector3(1f, 1f, 1f);
		_Unit.transform.localPosition = new Vector3(0f, 60f, -20f);

		return _Unit.GetComponent<UIGlobalRankUserUnit>();
	}

	// Update is called once per frame
	private void Update () {
		
		// The clip range is read from the parent each frame, so the parent object must carry a
		// UIPanel.
		UnityEngine.Vector4 _clipRange = this.transform.parent.GetComponent<UIPanel>().clipRange;
        Clipping(_clipRange, clipping_unitlist);
	}

	private void Clipping(Vector4 _clipRange, List<UIGlobalRankUserUnit> _unitList)
	{
		float cellHeight = this.GetComponent<UIGrid>().cellHeight;

		foreach(UIGlobalRankUserUnit _unit in _unitList)
		{
			// The clip centre y is offset by the same (rank - 1) * cellHeight used for the grid.
			// Rows more than 1.5 clip heights above or below it are hidden. Example: with centre
			// 0, height 400 and rank 1, rows between -600 and 600 stay active.
			if(_clipRange.y - ((myRankData.m_Rank-1) * cellHeight) + _clipRange.w * 1.5f < _unit.transform.localPosition.y || 
				_clipRange.y - ((myRankData.m_Rank-1) * cellHeight) - _clipRange.w * 1.5f > _unit.transform.localPosition.y)
			{
				_unit.gameObject.SetActive(false);
				continue;
			}
			else if(_clipRange.y - ((myRankData.m_Rank-1) * cellHeight) + _clipRange.w * 1.5f > _unit.transform.localPosition.y || 
				_clipRange.y - ((myRankData.m_Rank-1)* cellHeight) - _clipRange.w * 1.5f < _unit.transform.localPosition.y)
			{
                _unit.gameObject.SetActive(true);
				continue;
			}
		}
	}

}
