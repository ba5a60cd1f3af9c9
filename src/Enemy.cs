/*
 * Drives one traffic car on a five-lane road with lanes -2 to 2. Init places the car ahead of the
 * player, picks an AI routine for its type and adds it to Car.carList. Update then moves it
 * relative to the player, eases speed toward targetSpeed, steers toward targetLine, runs the AI
 * and checks contact with other enemies. ClashProc turns contact into a lane change, a speed
 * change or a wreck state, and Update animates that state until the car leaves the destroy zone
 * and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : Car
{
	public enum eEnemyType
	{
		/// <summary>
		/// EnemyGroup uses these values 0 to 8 (Fast through Trailer) as pool indices and prefab
		/// names, so the order must match that prefab set.
		/// </summary>
		Fast = 0, Normal, Slow, SUV, Truck, Bus, Taxi, Sports, Trailer, Hurdle
	}
	
	private delegate void	ProcessAI();
	
	/// <summary>
	/// Set by Init from enemyType; the Taxi routine replaces itself with the normal one after
	/// choosing a lane.
	/// </summary>
	private ProcessAI	onProcessAI			= null;
	
	/// <summary>
	/// Divisor for the player's corrected max speed when scaling enemy speed in Init.
	/// </summary>
	protected const float	ms_EnemySpeedFactor	= 500f;
	public eEnemyType	enemyType			= eEnemyType.Normal;
	
	public	AudioSource		passingSound;
	
	/// <summary>
	/// When true, Update does no driving; only a car with isFlat also set keeps animating.
	/// </summary>
	private bool 	isDestroy;
	/// <summary>
	/// Set by a Nitro clash when the player has no robot; Update then flies the car off as a wreck.
	/// </summary>
	private bool 	isExplosion;
	/// <summary>
	/// Bubble counterpart of isExplosion, used when the player car has a robot.
	/// </summary>
	private bool 	isBubble;
	/// <summary>
	/// Set once the car has passed behind the player, so a pass is scored at most once per Init.
	/// </summary>
	[HideInInspector]
	public bool 	isCheckScore = false;
	
	/// <summary>
	/// Set by a Big clash together with isDestroy, so Update squashes the car flat and scrolls it
	/// away.
	/// </summary>
	private bool 	isFlat;
	
	/// <summary>
	/// Loaded only when quality is not Low, so it stays null there and Boom skips the effect.
	/// </summary>
	private GameObject 		explosionEffect;
	private GameObject 		squashEffect;
	
	private CameraQuake 	cameraQuake;
	
	public	AudioSource		bubbleSound;
	
	
	void	Awake()
	{
		mTrans = base.transform;
		mTrans.localPosition = new Vector3(0f,0f,100f);

		baseData = GetComponentInChildren<BaseData>();
		mCollider = GetComponentInChildren<Collider>();
		
		if(CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == false) 
		{
			explosionEffect = Resources.Load("_Arts/effect_FX/EXPLOSION_CAR") as GameObject;
		}
		squashEffect = Resources.Load("_Arts/effect_FX/Squash_CAR") as GameObject;
	}
	
	/// <summary>
	/// EnemyGroup calls this once per pooled copy, leaving it destroyed and hidden until MakeEnemy
	/// activates it and calls Init.
	/// </summary>
	public void	Create()
	{
		isDestroy = true;
		NGUITools.SetActive(gameObject, false);
	}
	
	public void Init() { Init(-1); }
	/// <summary>
	/// Runs Init(int), then sets the spawn distance and stops any burn or bubble particles on the
	/// reused instance.
	/// </summary>
	public void Init(int _line, float position)
	{
		Init(_line);

		Vector3 pos = mTrans.localPosition;
		pos.z = position;
		mTrans.localPosition = pos;
		
		StopBurn();
	}

	/// <summary>
	/// Plays child particles named "burn", or "Poly_Bubble" when the player car has a robot. On Low
	/// quality nothing plays unless there is a robot.
	/// </summary>
	public void PlayBurn()
	{
		bool isRobot = Player.instance.baseData.robot == null ? false : true;

		if(CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == true && isRobot == false) {
			return;
		}
		
		string name = isRobot == false ? "burn" : "Poly_Bubble";
		ParticleSystem[] psArray = baseData.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in psArray)
		{
			if(ps.name == name)
			{
				ps.Play();
			}
		}
	}	
	/// <summary>
	/// Uses the same name choice and quality rule as PlayBurn.
	/// </summary>
	public void StopBurn()
	{
		bool isRobot = Player.instance.baseData.robot == null ? false : true;

		if(CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == true && isRobot == false) {
			return;
		}		

		string name = isRobot == false ? "burn" : "Poly_Bubble";
		ParticleSystem[] psArray = baseData.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in psArray)
		{
			if(ps.name == name)
			{
				ps.Stop();
			}
		}
	}
	
	/// <summary>
	/// Only Hurdle cars accept the rotation, which is applied as world euler angles.
	/// </summary>
	public void RoateHurdle(Vector3 rot) {
		if(enemyType == eEnemyType.Hurdle) {
			mTrans.eulerAngles = rot;
		}
	}

	/// <summary>
	/// Clamps _line to -2..2, so 5 becomes 2. It then sets x to lane times Background.lineSpace and
	/// z to a random 65 to 85.
	/// </summary>
	public void Init(int _line)
	{
		mLine = targetLine = Mathf.Clamp(_line, -2, 2);
		mTrans.localPosition = new Vector3(mLine * Background.lineSpace, 0f, CustomRandom.Range(65f,85f));
		mTrans.localRotation = Quaternion.identity;
		mTrans.localScale = Vector3.one;
		
		if(Player.instance.IsNitroState()) {
			this.targetSpeed = CustomRandom.Range(40f, 80f);
		}
		else {
			this.targetSpeed = baseData.GetCorrectedMaxSpeed(0f) * (Player.instance.baseData.GetCorrectedMaxSpeed(Player.instance.Ability.m_MaxSpeedFactor) / ms_EnemySpeedFactor);
		}
		// speed and targetSpeed both start at the car's own maxSpeed; the AI lowers targetSpeed
		// later when its lane is blocked.
		speed = baseData.maxSpeed;
		targetSpeed = speed;
		baseData.Play(BaseData.eAnimName.race);
		switch(enemyType)
		{
		case eEnemyType.Fast:
		case eEnemyType.Normal:
		case eEnemyType.Slow:
		case eEnemyType.SUV:
		case eEnemyType.Truck:
		case eEnemyType.Bus:
		case eEnemyType.Trailer:
			onProcessAI = _OnProcessAI_Normal;
			break;
			
		case eEnemyType.Taxi:		// 주변 플레이어한테 날아온다.
			onProcessAI = _OnProcessAI_Attacker;
			break;

		case eEnemyType.Sports:
			onProcessAI = _OnProcessAI_Drunken;
			break;
			
		// A Hurdle never moves under its own power, so its speed starts at zero.
		case eEnemyType.Hurdle:
			onProcessAI = _OnProcessAI_Hurdle;
			speed = 0f;
			targetSpeed = 0f;
			break;
		}
		
		// Adding the car to carList exposes it to every other car's AI and collision scan. The
		// flags are cleared so a reused instance starts fresh.
		carList.Add(this);
		
		isDestroy = false;
		isExplosion = false;
		isBubble = false;
		isCheckScore = false;
		isFlat = false;
	}
		
	void Start()
	{
		cameraQuake = Camera.mainCamera.GetComponent<CameraQuake>();
	}
	
	void Update()
	{
		if (Player.instance.isPause || Player.instance.isTutorial) return;
		
		float deltaTime = Time.deltaTime;
		
		Vector3 pos = mTrans.localPosition;
		
		Player	player = Player.instance;
		float playerSpeed = player.speed;

		// A destroyed car does no driving. A flat one shrinks its y scale toward 0.01 at 10 per
		// second and scrolls back with the player's travel until the destroy zone hides it.
		if(isDestroy)
		{
			if(isFlat) {
				if(_IsDestroyZone(pos)) {
					NGUITools.SetActive(gameObject, false);
					return;
				}
				
				mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, new Vector3(1.0f, 0.01f, 1.0f), deltaTime * 10f);

				
				pos.z -= player.moveLength;
				mTrans.localPosition = pos;
			}
			return;
		}
		
		// 점수계산을 위한 검사
		if(player.isGameStart == true){
			// The first time the car falls behind the player, the pass is checked once; wrecks are
			// excluded. Points come from both speeds and the lane gap and are awarded only during
			// nitro.
			if(mTrans.localPosition.z < player.mTrans.localPosition.z) {
				if(isExplosion == false && isBubble == false && isCheckScore == false) {
					isCheckScore = true;
					
					int lineDiff = Mathf.Abs(player.currentLine - this.currentLine);
					
					if(player.IsNitroState() == true) {
						bool isHard = CRSystem.instance.playLevel == CRSystem.ePlayLevel.Hard ? true : false;
						
						int multiple = CarCalculation.CarPassingPoint(playerSpeed, speed, lineDiff, player.IsNitroState(), isHard);
						
						player.nitroScore += multiple;
						player.totalScore += multiple;

						if(CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == false) 
						{
							player.numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, multiple, gameObject);
						}
					}
				}
			}
		}
		
		// Leaving the zone takes the car out of carList and deactivates it, so EnemyGroup can use
		// it again.
		if(_IsDestroyZone(pos))
		{
			carList.Remove(this);
			
			isDestroy = true;
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		// A wreck rises at 0.03 of the player's speed and drifts away from the centre at 0.02, to
		// the right for lanes above 0 and to the left otherwise, while it tumbles. A Hurdle uses a
		// fixed speed of 400.
		if(isExplosion)
		{
			if( enemyType == eEnemyType.Hurdle ) {
				playerSpeed = 400f;
			}			
			
			pos.y += deltaTime * (playerSpeed * 0.03f);
			if(mLine > 0)
			{
				pos.x += deltaTime * (playerSpeed * 0.02f);
				mTrans.Rotate(new Vector3(deltaTime * 360f, 0f, deltaTime * -360f * (playerSpeed * 0.005f)));
			}
			else
			{
				pos.x -= deltaTime * (playerSpeed * 0.02f);
				mTrans.Rotate(new Vector3(deltaTime * 360f, 0f, deltaTime * 360f * (playerSpeed * 0.005f)));
			}
			pos.z -= CalcSpeedToLength(Car.defaultSpeed);
			mTrans.localPosition = pos;

			if(pos.z <= -2.5f) 
			{
				StopBurn();
			}
			return;
		}
		
		// This is the explosion flight at a slower rate: rise and drift scale by 0.01 and spin by
		// 0.001.
		if(isBubble)
		{
			if( enemyType == eEnemyType.Hurdle ) {
				playerSpeed = 400f;
			}
			
			pos.y += deltaTime * (playerSpeed * 0.01f);
			
			if(mLine > 0)
			{
				pos.x += deltaTime * (playerSpeed * 0.01f);
				mTrans.Rotate(new Vector3(deltaTime * 360f * (playerSpeed * 0.001f), 0f, deltaTime * -360.0f * (playerSpeed * 0.001f)));
			}
			else
			{
				pos.x -= deltaTime * (playerSpeed * 0.01f);
				mTrans.Rotate(new Vector3(deltaTime * 360f * (playerSpeed * 0.001f), 0f, deltaTime * 360.0f * (playerSpeed * 0.001f)));
			}
			pos.z -= CalcSpeedToLength(Car.defaultSpeed);
			mTrans.localPosition = pos;

			if(pos.z <= -2.5f) 
			{
				StopBurn();
			}
			return;
		}
		
		// The speed gap times deltaTime is applied, and braking is five times faster. At deltaTime
		// 0.02, speed 200 aiming at 100 gives -2 times 5, so 190, while 100 aiming at 200 gives
		// 102. Speed never goes below 0.
		float curSpeed = speed;
		float delta = (targetSpeed - curSpeed) * deltaTime;
		if (delta < 0f) delta *= 5f;
		curSpeed += delta;
		curSpeed = Mathf.Max(curSpeed, 0f);
				
		float subMoveLength = CalcSpeedToLength(curSpeed);
				
		// The car moves back by the player's travel minus its own, so a slower enemy drifts toward
		// and past the player.
		pos.z -= player.moveLength - subMoveLength;
		
		float xPos = targetLine * Background.lineSpace;
		pos.x = Mathf.MoveTowards(pos.x, xPos, deltaTime * curSpeed * 0.02f);
		
		// mLine is x divided by lineSpace, truncated toward zero, so 1.7 lanes gives 1.
		mLine = (int)(mTrans.localPosition.x / Background.lineSpace);
		
		mTrans.localPosition = pos;
		speed = curSpeed;
		
		// During nitro every type uses the normal follow AI.
		if( player.IsNitroState() == true ) 
		{
			_OnProcessAI_Normal();
		}
		else if(onProcessAI != null)
		{
			onProcessAI();
		}

		_OnCollision();
	}
	
	/// <summary>
	/// On Low quality, rising above y 8 also counts as out of the zone. Otherwise only a z outside
	/// -20..100 counts.
	/// </summary>
	private bool _IsDestroyZone(Vector3 p)
	{
		bool result = false;
		
		if(CRSystem.instance.IsQuality(PlayOption.eQuality.Low) == true) 
		{
			if(p.z < -10f || p.z > 100f || p.y > 8f) 
			{
				result = true;
			}
		}
		else 
		{
			if(p.z < -20f || p.z > 100f) 
			{
				result = true;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Checks only other enemies, and skips the check entirely during nitro. Cars more than 8 units
	/// apart on the ground are skipped before the bounds test. At most one clash is handled per
	/// frame.
	/// </summary>
	private void _OnCollision()
	{
		if(Player.instance.IsNitroState() == true) 
		{
			return;
		}
		Bounds myBounds = GetBounds();
		Bounds enemyBounds;
		
		Vector3 myPos;
		Vector3 enemyPos;
		Vector3 accidentPos;
		
		float 	offset;
		float 	valueX;
		
		float	result;
		
		foreach(Car car in carList) 
		{
			if(car == this) {
				continue;
			}
			
			if(car.type != Car.eType.Enemy) {
				continue;
			}

			
			// 해당 오브젝트가 원거리 일 경우
			myPos = mTrans.position;
			myPos.y = 0;
			enemyPos = car.transform.position;
			enemyPos.y = 0;
			offset = Vector3.Distance(myPos, enemyPos);
			if(offset > 8f) {
				continue;
			}

			enemyBounds = car.GetBounds();
			if(myBounds.Intersects(enemyBounds) == false) {
				continue;
			}
			
			// This is 180 when the other car is straight ahead and 0 when it is straight behind.
			// At 150 or more the clash is Front, at 30 or less it is Back. Otherwise this car's
			// fractional lane is compared with the other car's lane: 1.3 against lane 1 gives
			// Left.
			result = Mathf.Abs(Vector3.Angle(enemyPos - myPos,Vector3.forward) - 180);
			
			if(result >= 150f) {
				ClashProc(car, car.speed, Car.eClashState.Front);
			}
			else if(result <= 30f) {
				ClashProc(car, car.speed, Car.eClashState.Back);
			}
			else {
				accidentPos = mTrans.localPosition;
				valueX = accidentPos.x / Background.lineSpace;
				ClashProc(car, car.speed, valueX>car.currentLine?Car.eClashState.Left:Car.eClashState.Right  );
			}
			break;
		}
	}
	
	/// <summary>
	/// Player against Hurdle becomes Nitro, and a non-Hurdle enemy hitting a Hurdle enemy becomes
	/// AccidentEnemy. The speed is written at the end, but a Hurdle returns early from Front, Left,
	/// Right and Back and keeps its speed.
	/// </summary>
	public override void ClashProc(Car dest, float destSpeed, Car.eClashState _state)
	{
		Car.eClashState state = _state;
		// 주인공과 히든켄의 충돌이라면
		if(dest.type == Car.eType.Player && this.enemyType == Enemy.eEnemyType.Hurdle) {
			state = Car.eClashState.Nitro;
		}
		if(dest.type == Car.eType.Enemy && this.enemyType != Enemy.eEnemyType.Hurdle) {
			Enemy destEnemy = (Enemy) dest;
			if(destEnemy.enemyType == Enemy.eEnemyType.Hurdle) {
				state = Car.eClashState.AccidentEnemy;		// Speed : 0
			}
		}
		
		float mySpeed = speed;
		switch(state)
		{
		case Car.eClashState.Front:
			if( this.enemyType == Enemy.eEnemyType.Hurdle ) {
				return;
			}
			// Drops to Car.defaultSpeed. If it blocks the player, it steps inward from an outer
			// lane (2 becomes 1) or moves one lane either way at random.
			mySpeed = Car.defaultSpeed;
			
			baseData.Play(BaseData.eAnimName.damage);
			
			if(dest.type == Car.eType.Player) 
			{	// 내가 플레이어 앞으로 가로막으면
				if(Mathf.Abs(targetLine) == 2) {	// 나의 라인이 가장 좌우측이면 
					targetLine /= 2;
					
				} else {
					if(CustomRandom.Range(0,2)==1) {	// 나의 라인이 가운데 라인이면 좌우로 피한다.
						targetLine = currentLine-1;
					} else {
						targetLine = currentLine+1;
					}
				}
			}
			break;
			
		case Car.eClashState.Left:
			if( this.enemyType == Enemy.eEnemyType.Hurdle ) {
				return;
			}
			// Moves to the right of dest unless it is already in lane 2. There it gains half the
			// speed gap scaled by weight ratio, never loses speed, is pushed back one unit and
			// keeps at least defaultSpeed. For example, 100 against 200 with weights 2:1 gives
			// 200.
			if(targetLine < 2) {
				targetLine = dest.targetLine + 1;
			}
			else {
				mySpeed = Mathf.Max(mySpeed + (destSpeed-mySpeed) * (dest.baseData.weight/(float)baseData.weight) * 0.5f, mySpeed);
				mTrans.Translate(new Vector3(0f,0f,-1f));
				mySpeed = Mathf.Max(mySpeed,defaultSpeed);
			}
			
			baseData.Play(BaseData.eAnimName.damage);
			break;
			
		case Car.eClashState.Right:
			if( this.enemyType == Enemy.eEnemyType.Hurdle ) {
				return;
			}
			// Mirror of Left: the car moves to the left of dest unless it is already in lane -2.
			if(targetLine > -2) {
				targetLine = dest.targetLine -1;
			}
			else {
				mySpeed = Mathf.Max(mySpeed + (destSpeed-mySpeed) * (dest.baseData.weight/(float)baseData.weight) * 0.5f, mySpeed);
				
				mTrans.Translate(new Vector3(0f,0f,-1f));
				
				mySpeed = Mathf.Max(mySpeed,defaultSpeed);
			}
			
			baseData.Play(BaseData.eAnimName.damage);
			break;
			
		case Car.eClashState.Back:
			if( this.enemyType == Enemy.eEnemyType.Hurdle ) {
				return;
			}
			// Gains a tenth of any speed dest has over it, is pushed forward one unit and keeps at
			// least defaultSpeed. It then steps inward from an outer lane, picks a random side if
			// dest holds its lane, or moves opposite to dest's lane change.
			mySpeed = Mathf.Max(mySpeed + (destSpeed-mySpeed)*0.1f, mySpeed);
			
			mTrans.Translate(new Vector3(0f,0f,1f));
			
			baseData.Play(BaseData.eAnimName.damage);
			
			mySpeed = Mathf.Max(mySpeed, defaultSpeed);
			
			if(Mathf.Abs(targetLine) == 2) {
				targetLine /= 2;
			} else if(dest.currentLine == dest.targetLine) {
				if(CustomRandom.Range(0,2)==1) 
				{
					targetLine = currentLine-1;		// 나의 라인이 가운데 라인이면 좌우로 피한다.
				}
				else 
				{
					targetLine = currentLine+1;
				}
			} else if(dest.currentLine < dest.targetLine) {
				targetLine--;
			} else {
				targetLine++;
			}

			break;
			
		case Car.eClashState.Nitro:
			// Leaving carList at once keeps other cars' scans from hitting this car while Update
			// flies it off.
			if(Player.instance.baseData.robot == null) {
				crashSound.volume = 1f;
				crashSound.Play();
			} else {
				bubbleSound.volume = 1f;
				bubbleSound.Play();
			}
			
			PlayBurn();
			carList.Remove(this);
			
			if(Player.instance.baseData.robot == null) {
				isExplosion = true;
			} else {
				isBubble = true;
			}
			break;
			
		case Car.eClashState.Boom:
			// The effect is null on Low quality. PlayClipAtPoint does not depend on this now
			// inactive object.
			if(explosionEffect != null)
			{
				Instantiate(explosionEffect, mTrans.position, Quaternion.identity);
			}
				
			carList.Remove(this);
			
			isDestroy = true;
			NGUITools.SetActive(gameObject, false);			
			
			AudioSource.PlayClipAtPoint(crashSound.clip, mTrans.position);
			cameraQuake.Quake();
			break;
		
		case Car.eClashState.Big:
			// The car stays active, so Update can flatten it and scroll it off.
			Instantiate(squashEffect, mTrans.position, Quaternion.identity);
			
			carList.Remove(this);

			isDestroy = true;
			isFlat = true;
			
			break;
			
		case Car.eClashState.HurdleClash:
			// Like Nitro, but isDestroy stops Update from moving the car.
			if(Player.instance.baseData.robot == null) {
				crashSound.volume = 1f;
				crashSound.Play();
			} else {
				bubbleSound.volume = 1f;
				bubbleSound.Play();
			}
			
			PlayBurn();
			carList.Remove(this);
			
			isDestroy = true;
			
			break;
			
		case Car.eClashState.AccidentEnemy:
			mySpeed = 0f;
			break;
		}
		
		speed = mySpeed;
	}
	
	/// <summary>
	/// Follows the nearest car, enemy or player, in the same target lane, not behind and closer
	/// than 10 units. It matches that car's speed, capped at maxSpeed; if there is none, it returns
	/// to maxSpeed.
	/// </summary>
	private void _OnProcessAI_Normal()
	{
		Car findCar = null;
		float curDistance = 1000f;
		
		for(int i=0; i<carList.Count; ++i)
		{
			Car car = carList[i] as Car;
			if(car == null) {
				continue;
			}
			
			if(car == this) {
				continue;
			}
			
			if(car.type != Car.eType.Enemy && car.type != Car.eType.Player) {
				continue;
			}

			Vector3 myPos = mTrans.position;
			myPos.y = 0;
			Vector3 goalPos = car.transform.position;
			goalPos.y = 0;
			float distance = Vector3.Distance(myPos,goalPos);
			
			float valueX = goalPos.x / Background.lineSpace;
			int myTargetLine = targetLine;
			// Rounds to the nearest lane, with halves away from zero: -1.6 gives -2.1, truncated
			// to -2.
			int goalLine = (int)(valueX + ( valueX < 0f ? -0.5f : 0.5f ));
			
			if(goalLine != myTargetLine) {
				continue;
			}
			if(myPos.z > goalPos.z) {
				continue;
			}

			if(distance >= 10f) {
				continue;
			}
			
			if(distance <= curDistance) {
				curDistance = distance;
				findCar = car;
			}
		}

		if(findCar != null) {
			targetSpeed = Mathf.Min(findCar.speed, baseData.maxSpeed);
		} else {
			targetSpeed = baseData.maxSpeed;
		}
	}
	
	/// <summary>
	/// Within 25 units ahead of the player, or anywhere behind, a Taxi that has finished its lane
	/// change cuts to an outer lane. It picks a random one if exactly on the player's lane,
	/// otherwise the player's side. It then uses the normal AI until the next Init.
	/// </summary>
	private void _OnProcessAI_Attacker()
	
	{	// Taxi는 주변에 있는 플레이어에게 접근한다.. 2라인까지 접근하면 이후에는 Normal로 이동한다..
		
		float curLine = mTrans.localPosition.x / Background.lineSpace;
		
		if( mTrans.localPosition.z - Player.instance.transform.localPosition.z <= 25f) {
			if(targetLine == currentLine) {
				if(Player.instance.currentLine == curLine ) {
					targetLine = CustomRandom.Range(0,2) == 1 ? 2 : -2;
				}
				else if(Player.instance.currentLine < currentLine) {
					targetLine = -2;
				}
				else {
					targetLine = 2;
				}
				
				onProcessAI = _OnProcessAI_Normal;
			}
		} else {
			_OnProcessAI_Normal();
		}
		
	}

	/// <summary>
	/// On reaching its target lane the car heads for the far edge: a random one from lane 0, lane 2
	/// from the left side and lane -2 from the right. It keeps weaving this way.
	/// </summary>
	private void _OnProcessAI_Drunken()
	
	{
		if(targetLine == currentLine) {
			if(currentLine == 0) {
				targetLine = CustomRandom.Range(0,2) == 1 ? 2 : -2;
			}
			else if(0 > currentLine) {
				targetLine = 2;
			}
			else  {
				targetLine = -2;
			}
			
		}
	}
	
	private void _OnProcessAI_Hurdle()
	{
	}
	
	/// <summary>
	/// Draws a line ahead of the car of length 0.03 times speed, and its collider's bounds.
	/// </summary>
	void	OnDrawGizmos()
	{
		Gizmos.DrawLine(new Vector3(transform.position.x,1f,transform.position.z),new Vector3(transform.position.x,1f,speed*0.03f + transform.position.z));
		
		Bounds bounds = collider.bounds;
		Gizmos.DrawWireCube(bounds.center,bounds.size);
	}
}
