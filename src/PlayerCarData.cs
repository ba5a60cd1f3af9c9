/// <summary>
/// PlayerCarData.cs
///		플레이어 차량의 기본 속도 정보 보관 및 가속도, 감속도 계산
/// 변경 :
///		물리엔진 클램프를 실제 속도에서 수정, static 멤버 접근을 인스턴스 멤버로 변경
/// </summary>
using UnityEngine;

public class PlayerCarData : MonoBehaviour
{
	public float		oilMileage;
	public float		speedPerSecond;		// 초기 가속도
	public float		nextStepSpeed;		// 중반부 가속도 goal
	public float		NS_SpeedPerSecond;	// 중반부 가속도

	// 중반부 가속도 10km 당 감소율
	float	NS_AccelerationDownPerSpeed = 99.9f;

	// 중반부 회복 지속 시간
	float	NS_SpeedRecoveryAfterClash = 86f;

	// 중반부 회복 지속 시간 10km 당 감소율
	float	NS_SpeedRecoveryDeltaPerSpeed  = 0.08f;


	// 차량 업그레이드 계산 데이터
	[HideInInspector]
	public float		currentSPS;
	[HideInInspector]
	public float		recovery;

	[HideInInspector]
	public int			speedLevelUp;
	[HideInInspector]
	public int 			accelerationLevelUp;
	[HideInInspector]
	public int			oilmileageLevelUp;

	/// <summary>
	/// Base oil mileage plus a fixed amount per upgrade level, e.g. 100 + 5 * 3 = 115.
	/// </summary>
	public float correctedOilmileage
	{
		get { return (oilMileage + CarInfoManager.lvOilmileage * oilmileageLevelUp); }
	}

	public float correctedEarlyAcceleration
	{
		get { return (speedPerSecond + CarInfoManager.lvEarlyAcceleration * accelerationLevelUp); }
	}

	public float correctLateAccelration
	{
		get { return (NS_SpeedPerSecond + CarInfoManager.lvLateAcceleration * accelerationLevelUp); }
	}

	/// <summary>
	/// Sets currentSPS and recovery for the given speed: below the next-step speed acceleration is
	/// flat and recovery is 1, above it both drop per unit of speed over.
	/// </summary>
	public void	Calc(float spd)
	{
		// Only used in the late branch, which reassigns it relative to the next-step speed before
		// use.
		int		over = (int)(spd - Car.defaultSpeed);

		float	nextStepSpeed_ = nextStepSpeed + CarInfoManager.lvNextStepSpeed * accelerationLevelUp;

		if (spd < nextStepSpeed_)
		{
			currentSPS	= speedPerSecond + CarInfoManager.lvEarlyAcceleration * accelerationLevelUp;
			recovery	= 1;
		}
		else
		{
			over			= (int)(spd - nextStepSpeed_);
			currentSPS		= NS_SpeedPerSecond + CarInfoManager.lvLateAcceleration * accelerationLevelUp;
			recovery		= NS_SpeedRecoveryAfterClash;

			// Each unit over multiplies acceleration by 0.999 and takes 0.08 from recovery; e.g.
			// 10 over gives about 0.990 of the late acceleration and recovery (86 - 0.8) * 0.01 =
			// 0.852.
			for (int i = 0; i < over; i++)
			{
				currentSPS	*= NS_AccelerationDownPerSpeed * 0.01f;
				recovery	-= NS_SpeedRecoveryDeltaPerSpeed;
			}
			// Turns the percentage into a factor, so at the next-step speed itself recovery is
			// 0.86.
			recovery *= 0.01f;
		}
	}
}
