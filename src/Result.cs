/*
 * Runs the end-of-run result screen. Show checks whether this run beats the stored score for the
 * current play level and would also improve the player's total rank. If so, it spawns a ChangeRank
 * popup comparing the player with the entry returned by GetCompareRank and stops there. Otherwise
 * it calls ShowResult, which fills the labels from Player and clears the player. ShowResult then
 * either records a new best and spawns the NewRecord prefab, or plays the attached audio. Whether
 * m_returnTotal is assigned switches between total-ranking and per-level behaviour.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
	public bool isDebug = false;

	public UILabel lbCombo;
	public UILabel lbCoin;
	public UILabel lbMoveLength;
	public UILabel lbCurrTotalScore;
	public UILabel lbMyGold;
	public UILabel lbModeState;
	public UILabel lbFinalScoreState;

    public GameObject newRecordPrefab;

    // 메인으로 돌아가기
    public GameObject   m_returnTotal;

    // 각 점수
    public UILabel  m_CheckPointScore_Label;
    public UILabel  m_BoosterScore_Label;
    public UILabel  m_ChaChaScore_Label;

    public void Show(bool isShow)
	{
		NGUITools.SetActive( Player.instance.resultBackground, true );

        ModeTextLabel();

		// With no stored entry for the current level, the rank comparison is skipped and the plain
		// result screen is shown.
		CRSystem.RankData _refCurr = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);

        if (_refCurr == null) {
            Debug.Log("Show :: MyRank is NULL!!!!!");
            ShowResult(isShow);
            return;
        }

        if ( _refCurr.score < Player.instance.resultScore ) {

            CRSystem.RankData _refTotalRecord = CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total);
            int recalcScore = CRSystem.instance.GetTotalScore (Player.instance.resultScore);
            CRSystem.RankData myRank = CRSystem.instance.GetCompareRank(CRSystem.eRankType.Total, recalcScore);

            // A lower rank number is better, so the popup appears only when the recalculated total
            // score would place the player above their current total rank.
            if ( myRank != null && myRank.rank < _refTotalRecord.rank ) {

                Debug.Log("Create ChangeRank!!!!");

                // The popup is parented beside this object and placed at z -5, the same depth
                // OnReturnOK gives m_returnTotal.
                GameObject newObj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/InGame/ChangeRank"));

                newObj.transform.parent = transform.parent.transform;
                newObj.transform.localScale = Vector3.one;
                newObj.transform.localPosition = new Vector3(0, 0, -5f);

                ChangeRank changeRank = newObj.GetComponent<ChangeRank>();
                changeRank.animation.Play();
                // The popup receives this component, and ShowResult is not called on this path.
                changeRank.resultObject = this;

                _refCurr.score = Player.instance.resultScore;
                _refTotalRecord.score = recalcScore;

                // Scores are written and all rankings re-sorted before the rank labels are filled,
                // so the rank shown at the next block is the post-sort value.
                CRSystem.instance.SortRankAll();


                CarDynamicData myCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);

                changeRank.myRank.nickName.text = _refCurr.nickname.ToString();
                changeRank.myRank.score.text = recalcScore.ToString();
                changeRank.myRank.rank.text = _refTotalRecord.rank.ToString();
                changeRank.myRank.SetCarIcon(myCarData, myCarData.userCarClassType);
                changeRank.myRank.SetGrade(_refCurr.grade);
                changeRank.myRank.LoadProfileImage(_refCurr.imageUrl);


                changeRank.otherRank.nickName.text = myRank.nickname.ToString();
                changeRank.otherRank.score.text = myRank.score.ToString();
                changeRank.otherRank.rank.text = myRank.rank.ToString();
                CarDynamicData otherCarData = CarInfoManager.instance.GetCarDataByIndex(myRank.carNo);
                changeRank.otherRank.SetCarIcon(otherCarData, myRank.carClass);
                changeRank.otherRank.SetGrade(myRank.grade);
                changeRank.otherRank.LoadProfileImage(myRank.imageUrl);

                // Returning here skips ShowResult, so the labels, Player.Clear and the record
                // check below do not run on this path.
                return;
            }
        }

        ShowResult(isShow);
	}

    public void ShowResult(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

		if ( isShow )
		{
			Player _player = Player.instance;

            ModeTextLabel();

            lbCoin.text = _player.coin.ToString();
			// Total move length is doubled and truncated for display; for example, 123.7 shows as
			// 247.
			lbMoveLength.text = ((int)(_player.totalMoveLength * 2f)).ToString();

            // 점수
            m_CheckPointScore_Label.text = _player.checkScore.ToString();
            m_BoosterScore_Label.text = _player.nitroScore.ToString();
			lbCombo.text = _player.slashCountRecord.ToString();
            m_ChaChaScore_Label.text = _player.chachaScore.ToString();

            // 종합 점수
			string _strTemp = Localization.instance.Get("TotalScore");
			// The localized TotalScore text is used as a format template, with the result score
			// filling its first placeholder.
			string _finalScore = string.Format(_strTemp, _player.resultScore);
			lbCurrTotalScore.text = _finalScore;

			if ( lbMyGold )
				lbMyGold.text = CRSystem.instance.myMoney.ToString();

			// All Player values for the labels are read above, before Clear is called.
			_player.Clear();
			Input.multiTouchEnabled = false;

			CarDynamicData _cameraData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.carName);
			// With no entry for the level, the comparison score is 0, so any non-negative run
			// counts as a record.
			int currRankScore = (CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel) != null) ? CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel).score : 0;
			int currDriveScore = Player.instance.resultScore;

			// Uses >=, so equalling the stored score also counts as a new record.
			if ( currDriveScore >= currRankScore )
			{
				CRSystem.instance.isSyncRank = true;

                // Without m_returnTotal only the total ranking is re-sorted. Otherwise the level
                // entry takes the current car and score first, and then that level is sorted.
                if (m_returnTotal == null) {
                    CRSystem.instance.SortRank(CRSystem.eRankType.Total);     
                }
                else {
                    CRSystem.RankData myRank = CRSystem.instance.GetMyInfo(CRSystem.instance.playLevel);
                    if (myRank != null) {
                        myRank.carNo = _cameraData.index;
                        myRank.carClass = _cameraData.userCarClassType;
                        myRank.score = Player.instance.resultScore;

                        CRSystem.instance.SortRank(CRSystem.instance.playLevel);
                    }
                    
                }
                Debug.Log("Create BestScore");
                GameObject newObj = (GameObject)Instantiate(newRecordPrefab);
                // The NewRecord popup is flagged as a total record exactly when no m_returnTotal
                // object is assigned.
                newObj.GetComponent<NewRecord>().m_bTotalRecord = (m_returnTotal == null) ? true : false;
                GOStatic.SetParent(newObj, gameObject);
			}
			else
			{
				// Plays the attached audio only when the run did not reach the stored score.
				audio.Play();
			}
		}
    }

    private void ModeTextLabel()
    {
        // Only changes the label in Normal play level when a return-total object exists; otherwise
        // the label keeps its current text.
        if (m_returnTotal != null && CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
        {
            lbFinalScoreState.text = Localization.instance.Get("DriveModeState");
        }
    }

    // return total ok !!!
    void OnReturnOK()
    {
        // 원래 창을 닫고 종합 결과 창을 띄운다.
        NGUITools.SetActive(gameObject, false);

        // Moves the total result window to z -5 before showing it, the same depth used for the
        // ChangeRank popup.
        m_returnTotal.transform.localPosition = new Vector3(0, 0, -5f);
        NGUITools.SetActive(m_returnTotal, true);
    }

    void Update()
	{
	}


	void OnPressedGameStart(GameObject sender)
	{
		// Disables the button so a second press cannot start another scene load while this one
		// runs.
		sender.GetComponent<UIImageButton>( ).enabled = false;

		Application.LoadLevelAsync("Game");
	}
}
