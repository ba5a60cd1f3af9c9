using UnityEngine;
using System;

public class CarCalculation
{
    public static int[] ms_JewelCombo = { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000 };

    public const float ms_StagePointWeight = 0.5f;          // 스테이지 점수 배율
    public const float ms_SubOil = 16;                      // 소모 기름
    public const int ms_MaxCombo = 12;                      // 스코어가 증가하지 않는 최대 차차 콤보 수
    public const int ms_ResultChachaBonusFactor = 0;        // 결과화면에서 차차점수 보너스 반영계수 (1이면 100%)

    public static int[] ms_TotalScoreBonusRate = { 0, 125, 250, 375, 500, 625, 750, 875, 1000 };

    /// <summary>
    /// 『차차』점수
    /// </summary>
    /// <param name="MySpeed">플레이어 차의 속도</param>
    /// <param name="EnumySpeed">추월 차의 속도</param>
    /// <param name="Combo">동시추월 수</param>
    /// <returns></returns>
    public static int ChaChaPoint(float MySpeed, float EnumySpeed, int Combo, CRSystem.eCarClassType eCarClass)
    {
        // The combo is clamped to 0..12. With a count of 0, Log(0) is negative infinity, and so is
        // the product for any positive speed gap. The floor of 10 below then applies.
        int Count = Mathf.Clamp(Combo, 0, ms_MaxCombo);

        // Overtaking a faster car gives a gap of 0, so those passes still score the 10-point
        // floor.
        float spd = Mathf.Max(0, MySpeed - (EnumySpeed * 1.0f));
        // Worked example: a gap of 20 at combo 2 gives 20 * log2(3.7) * 0.3, which is about 11.3.
        // The result is truncated to 11.
        float chaGab = spd * Mathf.Log(1.85f * Count, 2f) * 0.3f;
        chaGab = Mathf.Max(chaGab, 10);

        return (int)chaGab;
    }

    /// <summary>
    /// 동시 추월 보석 점수 얻기
    /// </summary>
    /// <param name="Combo"></param>
    /// <returns></returns>
    public static int JewelPoint( int Combo )
    {
        // Combo 1 maps to index 0 (500 points). Combo 0 or below also gives 500. Any combo of 20
        // or more gives 10000.
        int Count = Mathf.Clamp( Combo - 1, 0, ms_JewelCombo.Length - 1 );
        return ms_JewelCombo[ Count ];
    }

    /// <summary>
    /// 스테이지 배율
    /// </summary>
    /// <param name="Stage"></param>
    /// <returns></returns>
    public static float SpageBonusFactor(int Stage)
    {
        // Stage 2 gives 2. The Ver1 scorers multiply their points by this ratio, which is 1 at
        // stage 0.
        return 1.0f + Stage * ms_StagePointWeight;
    }

    /// <summary>
    /// 사이드 추월 포인트
    /// </summary>
    /// <param name="MySpeed"></param>
    /// <param name="EnumySpeed"></param>
    /// <param name="LaneGab"></param>
    /// <param name="UsedNitro"></param>
    /// <returns></returns>
    public static int CarPassingPoint(float MySpeed, float EnumySpeed, int LaneGab, bool UsedNitro, bool isHardMode)
    {
        return UsedNitro ? 50 : 0;
    }

    /// <summary>
    /// 주스타트 추월 포인트
    /// </summary>
    /// <returns></returns>
    public static int CarNitroClashPoint()
    {
        int Used_Nitro_Ratio = 100;
        return Used_Nitro_Ratio;
    }

    /// <summary>
    /// 최대 속도 도달 포인트
    /// </summary>
    /// <param name="MySpeed"></param>
    /// <param name="EnumySpeed"></param>
    /// <returns></returns>
    public static int PushingoutPoint(float MySpeed, float EnumySpeed)
    {
        int Ratio = 0;
        return Ratio;
    }

    public static int JumpClashPoint(float MySpeed, float EnumySpeed, int stagePhase, float stageWeight)
    {
        int Jump_Clash_Ratio = 0;
        return Jump_Clash_Ratio;
    }

    public static int BumperClashPoint(float MySpeed, float EnumySpeed)
    {
        int Bumper_Ratio = 0;
        return Bumper_Ratio;
    }

    /// <summary>
    /// 기름 소모량 계산
    /// </summary>
    /// <param name="DeltaTime">경과시간</param>
    /// <returns></returns>
    public static float CarConsumeOil(float DeltaTime, float CarOilmileage, float OilConsumFactor)
    {
        // Dividing by mileage plus factor means a larger sum burns less oil. If the sum is zero,
        // float division yields infinity, not an exception.
        return DeltaTime * (10 / (CarOilmileage + OilConsumFactor));
    }

    /// <summary>
    /// 체크포인트 포인트
    /// </summary>
    /// <param name="Stage"></param>
    /// <returns></returns>
    public static int CheckpointPoint(int Stage)
    {
        return 5000;
    }

    /// <summary>
    /// 체크포인트 거리
    /// </summary>
    public static float CheckpointDistance(int Stage)
    {
        float Dis = 1100;
        // Each stage adds 125 units. The cap of 2500 is reached at stage 11.2, so from stage 12 on
        // the distance is always 2500.
        float LvUpPoint = Stage * 125f;

        return Mathf.Min(Dis + LvUpPoint, 2500);
    }

    /// <summary>
    /// 결과화면에서 보여주기 위한 총 점수.
    /// </summary>
    /// <param name="OriginalScore"></param>
    /// <param name="OriginalScoreEx"></param>
    /// <param name="ChachaCount"></param>
    /// <param name="BonusFactor"></param>
    /// <returns></returns>
    public static int TotalResultScore(int OriginalScore, int OriginalScoreEx, int ChachaCount, int BonusFactor, CRSystem.ePlayLevel ePlayLevel)
    {
        // BonusFactor is a percentage. For example, 1000 + 0 with a factor of 5 gives 1050. The
        // 0.0001 is added so that float error does not truncate 1050 down to 1049.
        int score = (int)((OriginalScore + OriginalScoreEx) * (1 + BonusFactor * 0.01f) + 0.0001f);
        if (ePlayLevel == CRSystem.ePlayLevel.StoryMode)
        {
            // ms_ResultChachaBonusFactor is 0, so this line currently adds nothing.
            score += (ChachaCount * ms_ResultChachaBonusFactor);
        }

        return score;
    }



    /// <summary>
    /// 결과화면에서 점수 보너스 범위.
    /// </summary>
    /// <param name="MinRate"></param>
    /// <param name="MaxRate"></param>
    /// <returns></returns>
    public static int TotalScoreBonusFactor(int MinRate, int MaxRate)
    {
        int bonusRate = 0;
        // The roll is taken from 0..1000 and compared against the thresholds in
        // ms_TotalScoreBonusRate. Index 8 is the last entry, so any span above 8 skips the higher
        // steps.
        int randomRate = CustomRandom.Range(0, 1000);

        // The search starts from the largest offset and moves down, so the highest threshold that
        // the roll meets wins. If none is met, the result is MinRate.
        for (int i = MaxRate - MinRate; i > 0; i--)
        {
            if (i >= ms_TotalScoreBonusRate.Length)
            {
                continue;
            }

            if (randomRate >= ms_TotalScoreBonusRate[i])
            {
                bonusRate = (i + MinRate);
                break;
            }
        }

        // Because of the clamp, a MaxRate lower than MinRate still returns MinRate.
        return Mathf.Clamp(bonusRate, MinRate, MaxRate);
    }


    #region [Ver.1 -> Ver.2 변경사항]
    /// <summary>
    /// 『차차』 점수 (Version 1)
    /// Ver.2 에서 변경된 부분(추가 점수 비율 완화 등...)
    /// </summary>
    /// <param name="MySpeed">플레이어 차의 속도</param>
    /// <param name="EnumySpeed">추월 차의 속도</param>
    /// <param name="Combo">동시추월 수</param>
    /// <param name="eCarClass">차량 클래스</param>
    /// <param name="Stage">스테이지</param>
    /// <returns>계산된 점수</returns>
    public static int ChaChaPointVer1(float MySpeed, float EnumySpeed, int Combo, CRSystem.eCarClassType eCarClass, int Stage)
    {
        // The combo cap depends on car class: 3 by default, 5 for B, 7 for A, 10 for S.
        int maxCombo = 3;

        if (eCarClass == CRSystem.eCarClassType.B)
        {
            maxCombo = 5;
        }
        else if (eCarClass == CRSystem.eCarClassType.A)
        {
            maxCombo = 7;
        }
        else if (eCarClass == CRSystem.eCarClassType.S)
        {
            maxCombo = 10;
        }

        // 기본 콤보 점수
        int point = Mathf.Clamp(Combo, 0, maxCombo) * 100;

        // 빠른 차에 비례하는 점수
        point += (int)((MySpeed - EnumySpeed) * 0.2f);

        // 빠른 차에 따라 추가 양만큼 다시 추가하는 보너스 점수
        point += Mathf.Clamp(Combo-1, 0, maxCombo-1) * 100;

        // 스테이지 보너스 포인트 적용
        point = (int)(point * CarCalculation.SpageBonusFactor(Stage));

        return point;
    }

    /// <summary>
    /// 『사이드 추월』 점수 얻기
    /// Ver.2 에서 변경된 부분(추가점수 비율 완화 등...)
    /// </summary>
    /// <param name="MySpeed"></param>
    /// <param name="EnumySpeed"></param>
    /// <param name="LaneGab"></param>
    /// <param name="UsedNitro"></param>
    /// <returns></returns>
    public static int CarPassingPointVer1(float MySpeed, float EnumySpeed, int LaneGab, int Stage, bool UsedNitro)
    {
        // 기본 점수
        int point = (LaneGab <= 1) ? 30 : 10;

        // 나이트로 사용 시
        if(UsedNitro)
        {
            // With nitro, the speed term is skipped. For example, 30 becomes 45 and 10 becomes 15.
            point = (int)(point * 1.5f);
        }
        else
        {
            // 빠른 속력일 경우
            point += Mathf.Max((int)((MySpeed - EnumySpeed) * 0.2f), 0);
        }

        // 스테이지 보너스 포인트 적용
        point = (int)(point * CarCalculation.SpageBonusFactor(Stage));

        return point;
    }
    #endregion
}
