/*
 * Runs one driving session, from the countdown through play to revive or end. Start sets the audio
 * volume from Configuration, finds the prefab list and builds the AI car pool, then init resets
 * every counter, picks one of five road sequences at random and spawns the player car, road, cows
 * and, in Race mode, a rival car. Each frame, Update either advances the countdown or, during
 * play, adds distance, high-speed and opposite-lane score read from the player's CarController and
 * runs the timer. Other scripts call the public add, reduce and set methods, which change the same
 * score, health, nitro and checkpoint fields. setGameState can turn a revive request into end, and
 * setRevive respawns the car at the saved position and returns to the countdown.
 */
using UnityEngine;
using System;
public class Game : MonoBehaviour
{
	[SerializeField]
	private bool _modoDebug;

	[SerializeField]
	private ePlayerCarType PlayerCarType;
	[SerializeField]
	public eGameMode GameMode;

	[SerializeField]
	private float MaxHealth;
  
	/// <summary>
	/// MinVelocityHighSpeed and MinVelocityOppositeDistance are compared against the speedometer's
	/// KPH. MinVelocityOverTake is only handed out through its getter.
	/// </summary>
	[SerializeField] private int MinVelocityOverTake;
	[SerializeField] private int MinVelocityHighSpeed;
	[SerializeField] private int MinVelocityOppositeDistance;

	/// <summary>
	/// Overtake, checkpoint and win scores are flat points per event. Distance, opposite distance
	/// and high-speed scores are multiplied by the distance or seconds they are awarded for.
	/// </summary>
	[SerializeField] 
	public int ScoreOverTake;
	[SerializeField] 
	public int ScoreHighSpeedTime;
	[SerializeField]
	public int ScoreDistance;
	[SerializeField]
	public int ScoreOppositeDistance;
	[SerializeField]
	public int ScoreCheckpoint;
	[SerializeField]
	public int ScoreWinRace;
  
	[SerializeField] 
	private int MaxIACarPool;
	[SerializeField] 
	private float InitialTime;
	[SerializeField] 
	private float CheckpointTime;
	[SerializeField] 
	private float RaceDistance;
	/// <summary>
	/// Multipliers that convert score into coins; night mode selects the night one.
	/// </summary>
	[SerializeField] 
	private float CoeficienteMoneyDay;
	[SerializeField]
	private float CoeficienteMoneyNight;
  
	[SerializeField]
	private Checkpoint _checkpoint;
	[SerializeField]
	private AudioClip _hornSound;
	[SerializeField]
	private AudioClip[] _crashSounds;
	[SerializeField]
	private AudioClip _skidSound;
	[SerializeField]
	private AudioClip _backfireSound;
	[SerializeField]
	public GameObject AudioSourceNitro;
	[SerializeField]
	public AudioClip IACarHornSound;
	[SerializeField] 
	private GameObject _RainSound;
	[SerializeField] 
	public  AudioClip _ThunderSound;
	private GameObject Rain;
  
	/// <summary>
	/// Road width. Lane n is centred at AnchoRoad / CantidadCarriles * n plus half a lane.
	/// </summary>
	public float AnchoRoad;
	public int CantidadCarriles;
	
	private float _score;
	[SerializeField]
	private float _healt;
	private bool _playerWinRace;
	private int _cantOverTakes;
	private float _Nitrolevel;
  
	private float _totalHighSpeedTime;
	private float _maxHighSpeedTime;
	/// <summary>
	/// _lastHighSpeedTime holds the current streak above the high-speed threshold. The flag marks
	/// that the streak has broken, so the next fast frame restarts it from zero.
	/// </summary>
	private float _lastHighSpeedTime;
	private bool _clearLastHighSpeedTime;

	private float _distance;
	private float _oppositeDistance;
	/// <summary>
	/// The x limit below which the car counts as driving in the opposite lanes, set in init.
	/// </summary>
	private float _maxPosOppositeDistance;
  
	private GameState gameState; 
  
	private int _countDownCount;
	private float _countDownTime;

	private int _roadCount;
	private int _maxRoadCount;
	private eRoadType _roadType;
	private int Secuencia;
	 
	bool _CrashGlass = false;
  
	private IACarsPool _iaCarsPool;
 
	private GameObject _playerCar;

	private float _timer;
	private int _checkPointCount;
	private PrefabsList _PrefabsList;
	
	public bool EffectRainOn = false;

	private HUD _hud;

  
	private GameObject _cow1;
	private GameObject _cow2;
	
	/// <summary>
	/// While true, an application pause does not switch the game to the pause state.
	/// </summary>
	private bool viendoVideo = false;
	private Vector3 revivePosition;

	/// <summary>
	/// Order matters here: gameState must exist before init calls setGameState, and the pool must
	/// exist before init calls _iaCarsPool.init().
	/// </summary>
	void Start ()
	{
		gameState = new GameState();
		setMusic(true);

		if(Configuration.Instance.getSound())
		{
			AudioListener.volume = 1.0f;
		}
		else
		{
			AudioListener.volume = 0.0f;
		}
		
		_PrefabsList = (PrefabsList)GameObject.FindWithTag("PrefabsList").GetComponent("PrefabsList"); 
		_iaCarsPool = new IACarsPool(MaxIACarPool);
		init();
	}
	public void init()
	{
		EffectRainOn = false;
		_RainSound.SetActive(false);
		this.setGameState(eGameState.begin);

	
		if(!_modoDebug)
		{
			_timer = InitialTime;
		}
		else
		{
			_timer = 0.0f;
		}

		_checkPointCount = 0;
		_score = 0;
		_healt = MaxHealth;
		_Nitrolevel = 0;
		_playerWinRace = false;
		_cantOverTakes = 0;
	   
		_totalHighSpeedTime = 0;
		_maxHighSpeedTime = 0;
		_lastHighSpeedTime = 0;
		_clearLastHighSpeedTime = false;

		_distance = 0.0f;
		_oppositeDistance = 0.0f;
	  
		_countDownTime = 0.0f;
		_countDownCount = 0;
		
		// The integer Range excludes its maximum, so Secuencia is 0 to 4. Each value is matched by
		// exactly one branch below.
		Secuencia = UnityEngine.Random.Range(0, 5); 

		if(Secuencia == 0)
		{
			_roadCount = 1;
			_maxRoadCount = 10;
			_roadType = eRoadType.RoadField;
		}
		if(Secuencia == 1)
		{
			_roadCount = 1;
			_maxRoadCount = 2;
			_roadType = eRoadType.RoadFieldSem;
		}
		if(Secuencia == 2)
		{
			_roadCount = 1;
			_maxRoadCount = 4;
			_roadType = eRoadType.RoadDesert2;
		}
		if(Secuencia == 3)
		{
			_roadCount = 1;
			_maxRoadCount = 4;
			_roadType = eRoadType.RoadCity;
		}
		if(Secuencia == 4)
		{
			_roadCount = 1;
			_maxRoadCount = 5;
			_roadType = eRoadType.RoadForest;
		}
		// Car type and game mode are read before crearPlayerCar and crearIACarRace, which depend
		// on them.
		PlayerCarType = Configuration.Instance.getPlayerCarType();
		GameMode = Configuration.Instance.getGameMode();
		
		crearPlayerCar(false);
		crearRoad();
		crearCows();
	    
		if (GameMode == eGameMode.Race)
		{
			crearIACarRace();
		}

		_iaCarsPool.init();
		// For example, a road width of 20 gives 8, so x below 8 counts as the opposite side.
		_maxPosOppositeDistance = AnchoRoad * 0.4f;
		
		if (Configuration.Instance.getNightMode())
		{
			GameObject.Find("RoadLights").transform.position = new Vector3(0, 0, 0);
		}
     
		GameObject.Find("IACarSpawner").transform.position = new Vector3(10, 0, 100);

		if(!Configuration.Instance.getNightMode())
		{  	
			// Range(0, 9) yields 0 to 8, so a roll of 7 or 8 turns on rain. That is 2 chances in
			// 9, and only in day mode.
			if(UnityEngine.Random.Range(0 , 9) >= 7)    
			{   
				EffectRainOn = true;
				_RainSound.SetActive(true);
				
				Rain = (GameObject)Instantiate(_PrefabsList.getRain());
				Rain.transform.parent = GameObject.Find("Main Camera").transform;
				Rain.transform.localPosition = new Vector3(-5.5611f, 4.70803f, 50.7724f);
				Rain.transform.localRotation = Quaternion.Euler(2.56f, 1.65f, 359.5f);
			}else
			{
				// Rain may still hold the effect created by an earlier init. It is moved back and
				// its sound is silenced.
				if(Rain != null)
				{
					Rain.transform.localPosition = new Vector3(-5.5611f, 4.70803f, 0);		   
					_RainSound.SetActive(false);
				}
			}  
		}
	  
		if (Configuration.Instance.getNightMode())
		{
			foreach (GameObject shadow in GameObject.FindGameObjectsWithTag("CarShadow"))
			{
				Destroy(shadow);
			}
		}

		_hud = GameObject.FindWithTag("HUD").GetComponent<HUD>();
		_checkpoint.transform.position = new Vector3(AnchoRoad * 0.5f, 0, 8000);	
	}
 
	/// <summary>
	/// Destroys any earlier rival, then spawns the player's own car prefab as the rival in lane 1.
	/// With width 20 and 4 lanes, x = 5 * 1 + 2.5 = 7.5.
	/// </summary>
	private void  crearIACarRace()
	{
		Destroy(GameObject.FindWithTag("IACarRace"));
		
		GameObject iaCar = (GameObject)Instantiate(_PrefabsList.getPlayerCar(PlayerCarType), new Vector3(AnchoRoad / CantidadCarriles * 1 + (AnchoRoad / CantidadCarriles)/2  , 0.2f, 50), Quaternion.identity);
		iaCar.tag = "IACarRace";
		iaCar.name = "IACarRace";
	}

	/// <summary>
	/// In Race mode the car starts at rest in lane 2 (x = 12.5 in the same example). In other modes
	/// it is centred at z 50, or at the saved z when reviving, moving forward at 10. The camera is
	/// retargeted to the new car.
	/// </summary>
	private void crearPlayerCar(bool revive)
	{
		Destroy(_playerCar);
		
		GameObject pcgo = _PrefabsList.getPlayerCar(PlayerCarType);
		GameObject tempPlayerCar;
		if (GameMode == eGameMode.Race)
		{
			tempPlayerCar = (GameObject)Instantiate(pcgo, new Vector3(AnchoRoad / CantidadCarriles * 2 + (AnchoRoad / CantidadCarriles) / 2, 0.2f, 50), Quaternion.identity);
			tempPlayerCar.rigidbody.velocity = new Vector3(0, 0, 0);
		}
		else
		{
			if(revive)
			{
				tempPlayerCar = (GameObject)Instantiate(pcgo, new Vector3(AnchoRoad * 0.5f, 0, revivePosition.z), Quaternion.identity);
			}else {
				tempPlayerCar = (GameObject)Instantiate(pcgo, new Vector3(AnchoRoad * 0.5f, 0, 50), Quaternion.identity);
			}
			
			tempPlayerCar.rigidbody.velocity = new Vector3(0, 0, 10);
		}
		
		GameObject.Find("Main Camera").GetComponent<CameraController>().setPlayerCar(tempPlayerCar.transform);
	    
		_playerCar = tempPlayerCar;
	}


	/// <summary>
	/// Clears every object tagged Road and spawns one random block of the current road type at the
	/// origin.
	/// </summary>
	private void crearRoad()
	{
		  
		foreach (GameObject bloque in GameObject.FindGameObjectsWithTag("Road"))
		{
			Destroy(bloque);
		}
   
		Instantiate(_PrefabsList.getRandomRoad(_roadType), new Vector3(0, 0, 0), Quaternion.identity);
	}


	/// <summary>
	/// Cows are placed only in the field sequences 0 and 1, at z 1000 and z 3000.
	/// </summary>
	private void crearCows()
	{

		foreach (GameObject cows in GameObject.FindGameObjectsWithTag("cow"))
		{
			Destroy(cows);
		}
		
		if(Secuencia == 0 || Secuencia == 1)
		{
			_cow1 = (GameObject)Instantiate(_PrefabsList.getCow());
			_cow1.transform.position = new Vector3(0, 0, 1000);
	   
			_cow2 = (GameObject)Instantiate(_PrefabsList.getCow());
			_cow2.transform.position = new Vector3(0, 0, 3000);
		}

	}

	public int GetSecuencia(){
		return Secuencia;
	}

	/// <summary>
	/// Runs every play frame, adding the speedometer's Distance each time. Example: three fast
	/// frames of 0.02 s build a streak of 0.06, and the best streak is raised to match. A slow
	/// frame then sets the flag, so the next fast frame zeroes the streak before adding to it.
	/// </summary>
	private void UpdateInGamePlayerCarData()
	{
		CarController playerCarData = _playerCar.GetComponent<CarController>();

		addDistance(playerCarData.speedometer.Distance);
		if (playerCarData.speedometer.KPH > MinVelocityHighSpeed)
		{
			if (_clearLastHighSpeedTime)
			{
				_lastHighSpeedTime = 0.0f;
				_clearLastHighSpeedTime = false;
			}
			addHighSpeedTime(Time.deltaTime);
			if (_lastHighSpeedTime > _maxHighSpeedTime)
			{
				_maxHighSpeedTime = _lastHighSpeedTime;
			}
		}
		else
		{
			_clearLastHighSpeedTime = true;
		}
		

		if (GameMode == eGameMode.TwoWay)
		{
			// Opposite-lane distance needs both x under the threshold and speed above its minimum.
			if (_playerCar.transform.position.x < _maxPosOppositeDistance && playerCarData.speedometer.KPH > MinVelocityOppositeDistance)
			{
				addOppositeDistance(playerCarData.speedometer.Distance);
			}
		}
	}
 
	
	/// <summary>
	/// Coins are the floor of score times the day or night coefficient, e.g. 1234.7 * 0.1 = 123.47
	/// gives 123. Leaderboard reports are sent only if a LeaderBoard object is found.
	/// </summary>
	public void SavePlayerGameInfo()
	{
		float totalCoins = Mathf.Floor(_score * getCoeficienteMoney());
		
	 	Market.Store.Instance.Give(Market.Store.Instance.FindCoin(), totalCoins);
		Market.Store.Instance.Save();

		GameObject lb = GameObject.Find("LeaderBoard");
		if (lb != null)
		{
			lb.GetComponent<LeaderBoard>().reportScore(_score);
			lb.GetComponent<LeaderBoard>().reportMaxHighSpeedTime(_maxHighSpeedTime);
			lb.GetComponent<LeaderBoard>().reportDistance(_distance);
			lb.GetComponent<LeaderBoard>().reportOppositeDistance(_oppositeDistance);
		}
	}

	/// <summary>
	/// Time accumulates only on frames whose deltaTime is under 0.0001. Once it exceeds 0.000005,
	/// the next call increments the count and shows it. When the count reaches 4, play starts and
	/// both counters reset.
	/// </summary>
	private void updateCountDown()
	{
		if (_countDownTime > 0.000005f)
		{
			_countDownTime = 0.0f;
			_countDownCount++;
			GameObject.Find("CountDown").GetComponent<CountDown>().setCount(_countDownCount);
		}

		if (_countDownCount == 0)
		{
			GameObject.Find("CountDown").GetComponent<CountDown>().setCount(0);
		}

		if (_countDownCount == 4)
		{
			setGameState(eGameState.play);
			_countDownCount = 0;
			_countDownTime = 0.0f;
			
		}

		if (Time.deltaTime < 0.0001f)
		{
			_countDownTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// In Race mode any passed checkpoint ends the game. Revive is tested with exact zero, which
	/// works because the timer is clamped to 0 and reduceHealth snaps low values to 0.
	/// </summary>
	void Update ()
	{
		if (gameState.getGameState() == eGameState.play)
		{
			
			UpdateInGamePlayerCarData();
			if (GameMode != eGameMode.Race)
			{
				if (!_modoDebug)
				{
					_timer -= Time.deltaTime;
				}
				else
				{
					_timer += Time.deltaTime;
				}

				if (_timer < 0)
				{
					_timer = 0.0f;
				}  
			}
			else
			{
				if (_checkPointCount > 0)
				{
					setGameState(eGameState.end);
				}
			}
		 
			if(!_modoDebug)
			{
				if (_healt == 0.0f || _timer == 0.0f)
				{ 
				setGameState(eGameState.revive);
				}
			}
		}
		else if (gameState.getGameState() == eGameState.begin)
		{
			updateCountDown();
		}
	}
	 
	/// <summary>
	/// Sets the state directly, skipping setGameState's revive handling and audio start.
	/// </summary>
	public void setSimpleGameState(eGameState pState)
	{
		this.gameState.setGameState(pState);
	}
  
	
	public GameObject getPlayerCar()
	{
		return _playerCar;
	}

	public GameObject getIACar()
	{
		return _iaCarsPool.getIACar();
	}

	/// <summary>
	/// Replaces the pool without calling init on it.
	/// </summary>
	public void instantiateIACars( int pCant)
	{
		_iaCarsPool = new IACarsPool(pCant);
	}

	public int getIACarsActive()
	{
		return _iaCarsPool.cantIACarActive();
	}

	public int getRoadCount()
	{
		return _roadCount;
	}
  
	public void setRoadCount(int pCount)
	{
		_roadCount = pCount;
	}

	public int getMaxRoadCount()
	{
		return _maxRoadCount;
	}
  
	public void setMaxRoadCount(int pCount)
	{
		_maxRoadCount = pCount;
	}

	public void setRoadType(eRoadType pType)
	{
		_roadType = pType;
	}

	public eRoadType getRoadType()
	{
		return _roadType;
	}

	public float getHealth()
	{
		return _healt;
	}

	/// <summary>
	/// Damage is scaled by 0.1, so 100 health hit for 50 drops to 95. Any result below 1 becomes
	/// exactly 0, which Update reads as a revive trigger.
	/// </summary>
	public void reduceHealth( float pValue )
	{
		_healt -= pValue * 0.1f;
		if (_healt < 1.0f)
		{
			_healt = 0.0f;
		}
	} 
  

	
	public float getNitro()
	{
		return _Nitrolevel;
	}

	/// <summary>
	/// Adds to the current level rather than replacing it, capped at 100.
	/// </summary>
	public void setNitro( float val )
	{
		_Nitrolevel = _Nitrolevel + val;
		if (_Nitrolevel >= 100.0f)
		{
			_Nitrolevel = 100.0f;
		}
	}
	
    /// <summary>
    /// The race win is granted once, when the player's z is ahead of the rival at a checkpoint. Car
    /// indices 0 and 1 both give the base score; higher indices multiply it, e.g. index 3 with 500
    /// gives 1500.
    /// </summary>
    public void addcheckPoint()
	{
		_checkPointCount++;
		if (GameMode == eGameMode.Race)
		{
			if (_playerCar.transform.position.z > GameObject.FindWithTag("IACarRace").transform.position.z && !_playerWinRace)
			{
				_playerWinRace = true;
				if(Configuration.Instance.getIndexCarSelect() == 1 || Configuration.Instance.getIndexCarSelect() == 0 )
				{_score += ScoreWinRace;}
				else
				{_score += ScoreWinRace * Configuration.Instance.getIndexCarSelect();}
			}
		}
		else
		{
			_score += ScoreCheckpoint;
		}
	}

	public int getCheckPointCount()
	{
		return _checkPointCount;
	}

	public bool getPlayerWinRace()
	{
		return _playerWinRace;
	}

	/// <summary>
	/// Resets the timer to CheckpointTime rather than adding to it.
	/// </summary>
	public void addTime()
	{
		_timer = CheckpointTime;
	}

	public float getTimer()
	{
		return _timer;
	}

	private void addDistance(float pDistance)
	{
		_distance += pDistance;
		_score += ScoreDistance * pDistance;
	}

	private void addOppositeDistance(float pDistance)
	{
		_oppositeDistance += pDistance;
		_score += ScoreOppositeDistance * pDistance;
	}

	private void addHighSpeedTime(float dt)
	{
		_lastHighSpeedTime += dt;
		_totalHighSpeedTime += dt;
		_score += ScoreHighSpeedTime * dt;
	}

	
    public void addOvertake()
	{
		_cantOverTakes++;
		_score += ScoreOverTake;
		setNitro(5);
	}

	public float getScore()
	{
	    return _score;
	}

	public int getOverTakes()
	{
		return _cantOverTakes;
	}

	public float getTotalHighSpeedTime()
	{
		return _totalHighSpeedTime;
	}

	public float getLastHighSpeedTime()
	{
		return _lastHighSpeedTime;
	} 

	public float getDistance()
	{
		return _distance;
	}

	/// <summary>
	/// Remaining race distance; it goes negative once the player passes RaceDistance.
	/// </summary>
	public float getRaceDistance()
	{
		return RaceDistance - _distance;
	}

	public float getOppositeDistance()
	{
		return _oppositeDistance;
	}
	
	public int getMinVelocityOverTake()
	{
		return MinVelocityOverTake;
	}
  
	public float getCoeficienteMoney()
	{
		if (Configuration.Instance.getNightMode())
		{
			return CoeficienteMoneyNight;
		}
		else
		{
			return CoeficienteMoneyDay;
		}
	}

    public float getCheckPointDistance()
	{
		return _checkpoint.transform.position.z;
	}

	public float getIACarDistance()
	{
		return GameObject.FindWithTag("IACarRace").transform.position.z - _playerCar.transform.position.z;
	}

	public float getIACarPositionX()
	{
		return GameObject.FindWithTag("IACarRace").transform.position.x - 8;
	}


	public eGameMode getGameMode()
	{
		return GameMode;
	}
	
	
	public bool GetModoDebug()
	{
		return _modoDebug;
	}
	
	public void setCrashGlass ( bool val)
	{
		_hud.setCrashGlass(val);
	}

	/// <summary>
	/// A revive request first records the car position. It becomes end in Race mode, or when no
	/// rewarded ad is available and the coin stock is below Common.revive_coins. Entering play
	/// starts both the car's and this object's audio.
	/// </summary>
	public void setGameState(eGameState pState)
	{
		if (pState == eGameState.revive)
		{
			setRevivePosition(getPlayerCar().transform.position);
			if(!BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow() && Market.Store.Instance.FindCoin().Stock < Common.revive_coins)
			{
				pState = eGameState.end;
			}else if (GameMode == eGameMode.Race)
			{
				pState = eGameState.end;
			}
		}
		
		gameState.setGameState(pState);
		
		if (pState == eGameState.play)
		{
			_playerCar.audio.Play();
			this.audio.Play();
		}
	}

	public eGameState getGameState()
	{
		return gameState.getGameState();
	}

	public void playHornSound()
	{
		this.audio.PlayOneShot(_hornSound);
	}

	public void playCrashSound()
	{
		int random = UnityEngine.Random.Range(0, _crashSounds.Length);
		this.audio.PlayOneShot(_crashSounds[random]);
	}

	public void playSkidSound()
	{
		this.audio.PlayOneShot(_skidSound);
	}

	public void playBackfireSound()
	{
		this.audio.PlayOneShot(_backfireSound);
	}

	public void playBackNitroSound()
	{
		AudioSourceNitro.audio.volume = 0.75f;
		AudioSourceNitro.audio.Play();
	}

	/// <summary>
	/// Each call lowers the volume by the frame time, so calling it every frame fades the sound
	/// over about 0.75 s.
	/// </summary>
	public void StopBackNitroSound()
	{
		if (AudioSourceNitro.audio.volume > 0.0f)
		{
			AudioSourceNitro.audio.volume -= Time.deltaTime;
		}
	}

	public void setMusic( bool pInGame)
	{
		if (pInGame)
		{
			GameObject.Find("MusicSource").GetComponent<MusicController>().setInGameMusic();
		}
		else
		{
			GameObject.Find("MusicSource").GetComponent<MusicController>().setMenuMusic();
		}
	}
	
	/// <summary>
	/// Going to the background during play or countdown pauses the game, unless viendoVideo is set.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if ( pauseStatus && !viendoVideo ){
			if(getGameState() == eGameState.play || getGameState() == eGameState.begin){
        		setGameState(eGameState.pause);
			}
		}
	}
	
	public void setVioVideo(bool val)
	{
		viendoVideo = val;
	}
	
public void setRevivePosition(Vector3 pos)
{
	revivePosition = pos;
}
	
/// <summary>
/// Unparented IACar objects are destroyed. Every IACar is moved to the origin, which still works
/// because Destroy takes effect at the end of the frame. The timer is raised to at least
/// InitialTime and health is refilled before the countdown restarts.
/// </summary>
public void setRevive()
{
	foreach (GameObject go in GameObject.FindGameObjectsWithTag("IACar") )
	{
		if(go.transform.parent == null)
			Destroy(go);
		
		go.transform.position = Vector3.zero;
	}
	crearPlayerCar(true);
	
	if (_timer <= InitialTime)
	{
		_timer = InitialTime;
	}
	
	_iaCarsPool.init();
	_healt = MaxHealth;
	
	this.setGameState(eGameState.begin);
}

/// <summary>
/// Truncates score times coefficient, which for a non-negative score matches the floor used in
/// SavePlayerGameInfo.
/// </summary>
public int getEarnedCoins()
{
	int coins = (int)(this.getScore() * this.getCoeficienteMoney());
	return coins;
}
}
