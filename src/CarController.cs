/*
 * Drives one car each frame, either the player's car or a computer racing car told apart by tag,
 * by turning input flags into Rigidbody velocity changes, wheel torque and visual effects. Start
 * links the scene's Game, camera and prefab list and applies upgrades and paint. Update then runs
 * in a fixed order: AI input, speed and RPM, gear shifts, nitro and steering, position clamping,
 * the wheels, skid sound, brake lights, and finally clearing the axes. Nested Engine, BreakSystem
 * and Handling scale base values by upgrade level, Nitro keeps its charge through Game, and
 * Inputer carries each frame's controls.
 */
using UnityEngine;

/// <summary>
/// The same component runs the car tagged "PlayerCar" and cars tagged "IACarRace"; most branches
/// below check the tag, so a car with any other tag takes the non-player path in most places.
/// </summary>
public class CarController : MonoBehaviour
{
    // constantes que representan los angulos maximos que se 
    // pueden rotar el auto cuando dobla, y la velocidad a la 
    // que se rotan y se inclinan
    private const float cAnguloMaximo = 5.0f;
    private const float cAnguloMaximoRotacion = 10.0f;
    private const float cAnguloMaximoInclinacion = 5.0f;

    // tipo de auto
    [SerializeField]
    private ePlayerCarType _carType;

    // diferentes tipo de pintura
    [SerializeField]
    private Material[] _pinturas;

    // pintura para Auto "IACarRaceRed" y "IACarRaceBlue"
    [SerializeField]
    private Material _pinturaIACarRace;

    // cuerpo del auto
    [SerializeField]
    private GameObject _body;

    /// <summary>
    /// Filled by getIACarSensor on every call and read only inside that same call.
    /// </summary>
    private RaycastHit[] SensorLeft;
    private RaycastHit[] SensorMedium;
    private RaycastHit[] SensorRight;
    private RaycastHit[] SensorDiagIzq;
    private RaycastHit[] SensorDiagDer;

    // tipos que declaran las caracteristicas del auto
    public Wheel wheelFL;
    public Wheel wheelFR;
    public Wheel wheelRL;
    public Wheel wheelRR;
    public Engine engine;
    public BreakSystem breakSystem;
    public Handling handling;
    public Nitro nitro;
    public Light[] rearLights;
    public Light[] frontLights;
    public bool LightCrash;

    // tipo que calcula la velocidad del auto
    public Speedometer speedometer;

    // tipo que procesa los contrles
    private Inputer inputer;

    // go del cuerpo del auto
    [SerializeField]
    private Transform _playerCarBody;

    // referencia de los go del tubo de escape
    [SerializeField]
    private Transform[] _exhaust;

    private bool _inGame;
    private Game _game;
    private CameraController _camara;

    private bool _playSkidSound;
    private float _skidSoundTime;
    private GameObject _sparkPrefab;
    private GameObject _FlamesPrefab;
    private GameObject _FlamesNitroPrefab;

    // indica donde ira IACarRace cuando no tenga mas caminos en frente
    private bool _IACarRaceLeft;

    private float timerNitro;
    private float timerSirena;
    [SerializeField]
    private Light _TopRed;
    [SerializeField]
    private Light _TopBlue;

    void Awake()
    {
    }

    // loadUpgrades carga las mejoras del auto, solo el PlayerCar tiene las mejoras del Market
    public void loadUpgrades()
    {
        // Only the player's car reads its per-type upgrade levels from the store; every other car
        // gets the maximum level for engine, brakes and handling.
        if (tag == "PlayerCar")
        {
            //ENGINE
            Market.TicketCarUpgrade _upgradeTicket = Market.Store.Instance.FindUpgradeTicket(_carType, eUpgradeType.Engine);
            engine.upgrade(_upgradeTicket.upgradeLevel);
            //BRAKE
            _upgradeTicket = Market.Store.Instance.FindUpgradeTicket(_carType, eUpgradeType.Brake);
            breakSystem.upgrade(_upgradeTicket.upgradeLevel);
            //HANDLE
            _upgradeTicket = Market.Store.Instance.FindUpgradeTicket(_carType, eUpgradeType.Handling);
            handling.upgrade(_upgradeTicket.upgradeLevel);
        }
        else // si no tiene upgrades, ponemos la igual de buenas a todos los autos de la competencia
        {
            engine.upgrade(Common.cMaxUpgrade);
            breakSystem.upgrade(Common.cMaxUpgrade);
            handling.upgrade(Common.cMaxUpgrade);
        }
    }

    void Start()
    {
        // The presence of an object named "Game" decides whether the car is racing or only shown;
        // when it is absent, _game stays null and Update skips all driving logic.
        GameObject _gameGameObject = GameObject.Find("Game");
        if (_gameGameObject != null)
        {
            // ingame indica si el auto arranca en el juego, en la pantalla de mejoras estara off
            _inGame = true;
            _game = _gameGameObject.GetComponent<Game>();
            
            // se pasan las refs necesarias para el nitro
            nitro.init(_game);

            // Headlights follow the night-mode setting only in a race; otherwise they keep their
            // scene state.
            for (int i = 0; i < frontLights.Length; i++)
            {
                frontLights[i].enabled = Configuration.Instance.getNightMode();
            }
        }
        else
        {
			_inGame = false;
            // si no estoy en el juego deshabilitar lo siguiente
            GetComponent<AudioListener>().enabled = false;
        }

		// le setea el centro de masa al auto
		// con esto el auto dejá de capotarse y rolar por el frente, lo hacia porque el centro de masa lo tenia muy arriba
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, 0.1f, 0f);
        
        // Both objects are created here rather than serialized, so anything that calls getInputer
        // or reads speedometer before Start runs gets null.
        speedometer = new Speedometer();
        inputer = new Inputer();

        // para setear las refs de las chispas de los impactos
        _sparkPrefab = GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getSpark();

        // para setear las refs de las flamas del backfire.
        _FlamesPrefab = GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getCarFlames();

        // para setear las refs de las flamas del nitro.
        _FlamesNitroPrefab = GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getCarNitroFlames();

        // metodo que gestiona las mejoras
        loadUpgrades();

        // The skid-sound flag starts false, so the first skid sound can only play after the
        // re-arming branches in Update set it to true.
        _IACarRaceLeft = false;
        _playSkidSound = false;
        _skidSoundTime = 0;

        if (tag == "IACarRace")
        {
            //se elimina para que no joda el sonido del playercar
            Destroy(GetComponent<AudioListener>());
            // Racing AI cars get the single shared race paint instead of the player's chosen
            // colour, and they get no skidmarks and no camera reference.
            setIACarRaceColor();
        }
        else
        {
            // Skidmark objects are created for the rear wheels only, so WheelActions shows skid
            // marks only for those two wheels on this car.
            setPlayerColor(Configuration.Instance.getPlayerCarColor(_carType));
            wheelRL.setSkidmark();
            wheelRR.setSkidmark();
            _camara = GameObject.Find("Main Camera").GetComponent<CameraController>();
        }
    }

    void Update()
    {
		// Everything in this block, including AI steering, nitro and velocity shaping, runs only
		// in a race; wheels, skid sound and brake lights run in every scene.
		if ( _inGame )
		{   
            // llamamos al metodo que controla al IACarRace
            if (tag == "IACarRace") 
            {
            	updateInputIACarRace();
            }

			// mide la velocidad
			speedometer.CalcSpeed (transform.position, gameObject.GetComponent<Rigidbody>().velocity.z);
			
			// RPM must be recomputed before ShiftGears, which compares it against the limits and
			// may change currentGear for the next frame.
			engine.RPM = CalcEngineRPM(engine.currentGear);
			
			ShiftGears();
			
			// Pitch rises with engine load from a base of 0.25; for example 3000 RPM with a 6000
			// maximum gives 0.5 + 0.25 = 0.75, and the value is capped at 2.
			GetComponent<AudioSource>().pitch = Mathf.Abs(engine.RPM/engine.maxRPM) + 0.25f;
            if (GetComponent<AudioSource>().pitch > 2)
            {
                GetComponent<AudioSource>().pitch = 2.0f;
            }
			
            if (_game.getGameState() == eGameState.play)
            {
                // The horn flag is cleared after use so one press honks once; the nitro flag is
                // not cleared here and stays as last set.
                if (inputer.horn)
                {
                    tocarBocina();
                    inputer.horn = false;
                }

                if (tag == "PlayerCar")
                {
                    // verificamos que el nitro no esta en uso
                    if (nitro.getNitroOn() == false)
                    {
                        _camara.CameraEffectFadeOut(false);

                        // se verifica si se esta apretando el nitro, si es asi se acelera el coche
                        if (inputer.nitro)
                        {
                            nitro.ExecNitro(engine);
                        }
                        else
                        {
                          if (timerNitro >= 1)
                          {
                            nitro.SetNitro(1);
                            timerNitro = 0;
                          }
                          else
                          {
                            _game.StopBackNitroSound();
                            timerNitro = timerNitro + Time.deltaTime;
                          }
                        }
                    }
                    else
                    {
                        // Once nitro is on, each frame with charge left and the button held burns
                        // ConsumoNitro and spawns flames; the first frame without both calls
                        // BackNitro, which takes back the engine boost ExecNitro added.
                        if ((nitro.getNivelNitro() > 0) && inputer.nitro)
                        {
                            // para generar el efecto de nitro
                            _camara.CameraEffectNitro();
                            _camara.CameraEffectFadeOut(true);

                            // si esta con el nitro, entonces genera llamas
                            generateFlames();

                            // se consume el nitro
                            nitro.SetNitro(-1);
                        }
                        else
                        {
                            nitro.BackNitro(engine);
                        }
                    }
                }

                // The siren on this one car swaps the red and blue top lights between intensity 18
                // and 0 every 0.7 seconds.
                if (name=="PlayerCarCharger(Clone)") {
                    if (timerSirena >= 0.7f)
                    {
                        if (_TopRed.intensity == 18)
                        {
                            _TopRed.intensity = 0;
                            _TopBlue.intensity = 18;
                        }
                        else {
                            _TopRed.intensity = 18;
                            _TopBlue.intensity = 0;
                        }
                        timerSirena = 0;
                    }
                    else
                    {
                        timerSirena = timerSirena + Time.deltaTime;
                    }
                }

                if (frontLights[0].enabled && LightCrash)
                {
                    // Random.Range on ints excludes the upper bound, so each roll is 0 to 19. The
                    // light goes dark on 5 of 20 (25%), is restored on 75% × 19/20 ≈ 71%, and
                    // keeps its previous intensity otherwise, which makes a flicker.
                    int temporal = Random.Range(0, 20);
                    if (temporal <= 4)
                    {
                        frontLights[0].intensity = 0;
                    }
                    else if (Random.Range(0, 20) <= 18)
                    {
                        frontLights[0].intensity = 5.7f;
                    }
                }

                //[MOVIMIENTO_HORIZONTAL]
                float _currAngleY = Mathf.DeltaAngle(0.0f, gameObject.transform.rotation.eulerAngles.y);
                float _deltaAngle = Mathf.DeltaAngle(0.0f, (inputer.horizontal * handling.handlingForce)) - _currAngleY;
                
                if (Mathf.Abs(_deltaAngle) > cAnguloMaximo)
                {
                    _deltaAngle = (_deltaAngle / Mathf.Abs(_deltaAngle)) * cAnguloMaximo;
                }

                //[VELOCIDADX]
                float _newXoff = gameObject.GetComponent<Rigidbody>().velocity.x;

                if (inputer.horizontal != 0)
                {
                    // Steering adds sideways speed in proportion to handling; with handlingForce
                    // 10, full right input and a 0.02 s frame, x velocity rises by 0.4. Without
                    // input it decays by (1 − 10 × 0.02 × 0.3) = 0.94 per frame.
                    _newXoff = (_newXoff + (handling.handlingForce * inputer.horizontal * Time.deltaTime*2));
                }
                else
                {
                    _newXoff = (_newXoff * (1 - (handling.handlingForce * Time.deltaTime * 0.3f)));
                }

                // Sideways speed is capped at 10 + handlingForce × 0.05 in either direction, for
                // example ±10.5 with handling 10. The division keeps the sign.
                if (Mathf.Abs(_newXoff) > (cAnguloMaximoRotacion + (handling.handlingForce * 0.05f)))
                {
                    _newXoff = (_newXoff / Mathf.Abs(_newXoff)) * (cAnguloMaximoRotacion + (handling.handlingForce * 0.05f));
                }
                
                //[VELOCIDADZ]
                float _newZoff = gameObject.GetComponent<Rigidbody>().velocity.z;
                // Only braking changes forward speed here: a backward z speed is set to zero, and
                // AI cars shed speed twice as fast as the player for the same brake force.
                // Acceleration comes from wheel torque in WheelActions.
                if (inputer.vertical < 0) 
                {
                    if (_newZoff < 0) 
                    {
                        _newZoff = 0.0f;
                    } 
                    else 
                    {
                        if (tag == "PlayerCar")
                        {
                            _newZoff = (_newZoff) - (breakSystem.breakForce * Time.deltaTime);
                        }
                        else
                        {
                            _newZoff = (_newZoff) - (breakSystem.breakForce*2 * Time.deltaTime);
                        }
                    }
                }

                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(_newXoff,gameObject.GetComponent<Rigidbody>().velocity.y, _newZoff);
            }
            
            // Runs after the velocity changes above so that the minimum speed and road bounds have
            // the last word for this frame.
            limitMovements();
		}

		WheelActions(wheelFL);
		WheelActions(wheelFR);
		WheelActions (wheelRL);
		WheelActions (wheelRR);
		
		// si es el player los controles de Skid sound
		if (tag == "PlayerCar")
		{
			// The skid sound plays once per hard turn or brake above 75 KPH. After 0.1 s in that
			// state it fires if armed, then disarms until the speed drops to 75 or below or the
			// input is released.
			if ((inputer.horizontal > 0.5f) ||
		        (inputer.horizontal < -0.5f) ||
		        (inputer.vertical < 0) )
			{
				if (speedometer.KPH > 75)
				{
					_skidSoundTime = _skidSoundTime + Time.deltaTime;
					if (_skidSoundTime > 0.1f)
					{
						_skidSoundTime = 0;
						if (_playSkidSound)
						{
							_game.playSkidSound();
							_playSkidSound = false;
						}
					}
				}
				else
				{
					_playSkidSound = true;
					_skidSoundTime = 0;
				}
			}
			else
			{
				_playSkidSound = true;
				_skidSoundTime = 0;
			}
		}

		// las luces de freno dependen de la accion de frenado que tenga el auto en el momento
		if (inputer.vertical < 0)
		{
		    // Brake lights show red only while vertical input is negative; otherwise they are
		    // turned off and set to black.
		    ColorRearLights(Color.red, true);
		}
		else
		{
		    ColorRearLights(Color.black, false);
		}

        // The axes are zeroed at the end of every frame, so whatever feeds the player's input must
        // write them again each frame before this Update runs; AI cars refill them in
        // updateInputIACarRace.
        inputer.SetAxis(0,0);
    }

    private void updateInputIACarRace() 
    {
    	// AI racers always push full throttle and steer only on the sensor result: −1 steers right
    	// (+1) and 1 steers left (−1). The second getIACarSensor call casts fresh rays and may
    	// roll a different random choice.
    	inputer.vertical = 1;
    	inputer.horizontal = 0;
        if (getIACarSensor() == -1)
        {
            inputer.horizontal = 1;
        } 
        else if ( getIACarSensor() == 1 ) 
        {
            inputer.horizontal = -1;
        }
    }
    
    /// <summary>
    /// Casts three forward rays, at the centre, half a width right, then half a width left of the
    /// centre, and returns the z-gap to the first "IACar" ahead. A "PlayerCar" hit returns its gap
    /// plus 100, and 0 means nothing was found. For example, an IACar at z 30 seen from z 10 gives
    /// 20.
    /// </summary>
    private float SensorController(RaycastHit[] _sensor) {
        BoxCollider _boxMegaSize = gameObject.GetComponent<Collider>() as BoxCollider;
        Vector3 _forward;

        Vector3 position = gameObject.transform.position;
        float _distance = 0;
        float _range = cAnguloMaximoRotacion;
        _forward = Vector3.forward;

        // The look-ahead grows with speed, half the forward velocity, so 40 units per second scans
        // 20 units ahead; when stopped or reversing it falls back to 10.
        if (GetComponent<Rigidbody>().velocity.z > 0)
        {
            _range = GetComponent<Rigidbody>().velocity.z * 0.5f;
        }
        
        position.z = position.z + _boxMegaSize.size.z * 0.4f;
        position.y = 0.5f;
        
        Debug.DrawRay(position,(_forward*_range),Color.green);
        RaycastHit[] Sensor = Physics.RaycastAll(position,_forward,_range);
        // RaycastAll does not sort its hits by distance, so the first match in the array decides
        // the result, not necessarily the nearest car.
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {
                
                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }

            }
        }
        
        position.x = position.x + (_boxMegaSize.size.x*0.5f);
        
        Sensor = Physics.RaycastAll(position,_forward,_range);
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {
                    
                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }

            }
        }
        
        
        position.x = position.x - (_boxMegaSize.size.x);
        
        Sensor = Physics.RaycastAll(position,_forward,_range);
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {

                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }
                
            }
        }

        return _distance;
    }

    private void limitMovements() {
        float _speedXOld = GetComponent<Rigidbody>().velocity.x;

        // During play the car never falls below 5 units per second forward, so it cannot stop or
        // reverse.
        if (_game.getGameState() == eGameState.play)
        {
            float _minSpeed = 5.0f;
            if (GetComponent<Rigidbody>().velocity.z < _minSpeed)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y, _minSpeed);
            }
        }
            
        Vector3 _newPos = this.transform.position;
        
        float _limitePuenteTope=0.5f;
        // The car body is held between heights 0 and 0.5. Rising above 0.5 also sets a −20
        // vertical speed to push it back down, for example after going over a bump.
        if (_newPos.y > _limitePuenteTope)
        {
            _newPos.y = _limitePuenteTope;
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x, -20 , gameObject.GetComponent<Rigidbody>().velocity.z);
        }
        else if (_newPos.y < 0)
        {
            _newPos.y = 0.0f;
        }
            
        // Keeps the car at least one unit inside both road edges, between 1 and AnchoRoad − 1 on
        // x.
        if (_newPos.x < 1)
            _newPos.x = 1;
        if (_newPos.x > (_game.AnchoRoad-1))
            _newPos.x = (_game.AnchoRoad-1);
        transform.position = _newPos;
        Vector3 _rotationAuto = this.transform.rotation.eulerAngles;
        // Heading comes only from sideways speed, taken before clamping: x velocity 10 gives a 6°
        // yaw. Any yaw physics produced is overwritten.
        _rotationAuto.y = _speedXOld*0.6f;
        transform.rotation = Quaternion.Euler(0,_rotationAuto.y,0);

        // Controlo que no pase los 180 grados
        _rotationAuto = _playerCarBody.rotation.eulerAngles;
        _rotationAuto.y = transform.rotation.eulerAngles.y;
        // Euler x comes back as 0–360; values above 180 are shifted to negative so that 359° is
        // read as −1° before the limits are applied.
        if (_rotationAuto.x > 180)
            _rotationAuto.x = _rotationAuto.x - 360;
        if (_rotationAuto.x > 1.5f)
            _rotationAuto.x = 1.5f;
        // Braking pitches the body nose-down by up to 1.5° at 10° per second, throttle lifts it to
        // −1°, and no input shrinks the pitch by (1 − deltaTime × 5) each frame. Because the 1.5
        // cap is applied before adding, one frame can slightly overshoot, for example 1.4 + 0.2 =
        // 1.6.
        if (inputer.vertical < 0)
        {
            if (_rotationAuto.x < 1.5f)
            {
                _rotationAuto.x = _rotationAuto.x + (Time.deltaTime * cAnguloMaximoRotacion);
            }
        }
        else if (inputer.vertical > 0)
        {
            if (_rotationAuto.x > -1.0f)
            {
                _rotationAuto.x = _rotationAuto.x - (Time.deltaTime * cAnguloMaximoRotacion);
            }
        }
        else 
        {
            _rotationAuto.x = _rotationAuto.x * (1 - (Time.deltaTime*cAnguloMaximoRotacion*0.5f));
        }
        // The body rolls with sideways speed at half its value, so 10 units per second of x
        // velocity gives 5° of roll.
        _rotationAuto.z = _speedXOld*0.5f;
        _playerCarBody.rotation = Quaternion.Euler(_rotationAuto.x, _rotationAuto.y, _rotationAuto.z);
    }

    // CalcEngineRPM calcula los RPM del auto
    private float CalcEngineRPM(int gearIndex)
    {
        // Engine RPM is the average rear-wheel RPM times the gear ratio, never below 1000. Rear
        // wheels at 500 and 700 with ratio 2 give 1200; at ratio 1 the result of 600 is lifted to
        // 1000.
        float _RPM = ((wheelRL.collider.rpm + wheelRR.collider.rpm) / 2 * engine.gearRatios[gearIndex]);
        if (_RPM < 1000)
        {
            _RPM = 1000;
        }
        return _RPM;
    }

    /// <summary>
    /// Spawns one flame effect per exhaust point, parented to the car so it follows it: nitro
    /// flames while nitro is on, otherwise backfire flames with one backfire sound per exhaust
    /// point for the player.
    /// </summary>
    private void generateFlames() 
    {
        if (nitro.getNitroOn())
        {
            for (int i = 0; i < _exhaust.Length; i++)
            {
                GameObject _Sparks = Instantiate(_FlamesNitroPrefab, _exhaust[i].position, _exhaust[i].rotation) as GameObject;
                _Sparks.transform.parent = gameObject.transform;
            }
        }
        else
        {
            for (int i = 0; i < _exhaust.Length; i++)
            {
                GameObject _Sparks = Instantiate(_FlamesPrefab, _exhaust[i].position, _exhaust[i].rotation) as GameObject;
                _Sparks.transform.parent = gameObject.transform;

                if (tag == "PlayerCar")
                {
                    _game.playBackfireSound();
                }
            }
        }
    }

    private void ShiftGears()
    {
        // At the rev limit, gears are tried from index 0 upward and the first whose computed RPM
        // is under the maximum is taken. The body pitch is reset and a backfire is shown. If no
        // gear qualifies, the gear stays unchanged.
        if (engine.RPM >= engine.maxRPM) 
        { 
            for (int i = 0; i < engine.gearRatios.Length; i++)
            {
                if (CalcEngineRPM(i) < engine.maxRPM)
                {
                    engine.currentGear = i;
                    _playerCarBody.rotation = Quaternion.Euler(0, _playerCarBody.rotation.eulerAngles.y, _playerCarBody.rotation.eulerAngles.z);
                    generateFlames();

                    return;
                }
            }
        }
        // When revs are low, gears are tried from the highest index down for the first that stays
        // above minRPM. Because CalcEngineRPM never returns less than 1000, this branch only runs
        // when minRPM is at least 1000.
        if (engine.RPM <= engine.minRPM)
        { 
            for (int j = engine.gearRatios.Length-1; j >= 0; j-- )
            {
                if (CalcEngineRPM(j) > engine.minRPM)
                {
                    engine.currentGear = j;
                    generateFlames();

                    return;
                }
            }
        }
    } 
    
    // WheelActions las acciones que realiza cada rueda
    private void WheelActions(Wheel wheel)
    {
        // Each call sets one wheel's motor torque, snaps its mesh to the ground, spins and steers
        // the mesh, and drives its skidmark. Torque goes only to rear wheels; front wheels get 0.
        var force = 0.0f;

        var _engineForce = engine.force;
        var _engineMaxRPM = engine.maxRPM;

        // Estos ifs solo se aplican a IACarRace, si no hacian que la velocidad del PlayerCar se redujera.
        if (tag == "IACarRace")
        {
            // AI racers are helped or held back by their distance to the player. More than 100
            // units behind gives ×1.1 force and RPM limit, more than 10 behind gives ×1.02, and
            // more than 250 ahead sets forward speed to half the player's. Otherwise force gets
            // ×1.005 and the RPM limit drops 4% above gear 4.
            if (transform.position.z < _game.getPlayerCar().transform.position.z - 100)
            {
                _engineMaxRPM = _engineMaxRPM * 1.1f;
                _engineForce = _engineForce * 1.1f;
            }
            else if (transform.position.z < _game.getPlayerCar().transform.position.z - 10)
            {
                _engineMaxRPM = _engineMaxRPM * 1.02f;
                _engineForce = _engineForce * 1.02f;
            }
            else if (transform.position.z > _game.getPlayerCar().transform.position.z + 250)
            {
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x, gameObject.GetComponent<Rigidbody>().velocity.y, _game.getPlayerCar().GetComponent<Rigidbody>().velocity.z *0.5f);
            }
            else
            {
                _engineForce = _engineForce * 1.005f;
                if (engine.currentGear > 4)
                {
                    _engineMaxRPM = _engineMaxRPM * 0.96f;  
                }
            }
        }
        
        if (!wheel.isFront)
        {
            // Throttle torque scales with input and applies only below the (possibly adjusted) RPM
            // limit. With no input above 50 KPH, a coasting push of 10% of the unadjusted engine
            // force is applied.
            if (Mathf.Abs(engine.RPM) < _engineMaxRPM)
            {
                if (inputer.vertical > 0 && _engineMaxRPM >= 0)
                {
                    force = force + ((_engineForce * inputer.vertical));
                }
                else if (inputer.vertical == 0)
                {
                    if (speedometer.KPH > 50)
                    {
                        force = force + (engine.force * 0.1f); 
                    }
                }
            }
        }
        wheel.collider.motorTorque = force;
        
        //Vamos hacia la "grounded position"
        RaycastHit _hit;
        Vector3 _wheelPosition = wheel.collider.transform.TransformPoint(wheel.collider.center);
        Vector3 _dump = Vector3.zero;

        // A ray cast down from the collider centre, as long as suspension plus radius, places the
        // mesh so it rests on the contact point. On a miss the wheel hangs at full suspension
        // extension.
        if (Physics.Raycast(_wheelPosition, -wheel.collider.transform.up, out _hit, (wheel.collider.suspensionDistance+wheel.collider.radius)))
        {
            wheel.transform.position = (_hit.point + wheel.collider.transform.up * wheel.collider.radius) + _dump;
        }
        else
        {
            wheel.transform.position = _wheelPosition - (wheel.collider.transform.up * wheel.collider.suspensionDistance) + _dump;
        }

        //Rotación de la rueda
        // en vez de reemplazar el valor de rotacion X, le sumo 
        wheel.rotationValue += wheel.collider.rpm * (360.0f / 60.0f) * Time.deltaTime;
        if (wheel.isFront)
        {
            // Front wheel meshes turn up to 10° with the steering input; this is only visual,
            // because the car is steered by velocity in Update.
            wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, inputer.horizontal * cAnguloMaximoRotacion, 0);
        } 
        else 
        {
            wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, 0, 0);     
        }
        //Solo para los auto del jugador.
        if (wheel.getSkidmark() != null)
        {
            // Skidding counts when the outer wheel is in a hard turn, right on a left wheel or
            // left on a right wheel, or when braking, and only above 75 KPH. The mark shows
            // between 0.1 and 0.3 s of skidding and hides after that.
            if ((((inputer.horizontal > 0.5f) && (wheel.isLeft)) ||
                ((inputer.horizontal < -0.5f) && (!wheel.isLeft)) ||
                 (inputer.vertical < 0)) &&
                (speedometer.KPH > 75))
            {
                wheel.skidmarkTime = wheel.skidmarkTime + Time.deltaTime;

                if (wheel.skidmarkTime > 0.3f)
                {
                    wheel.getSkidmark().SetActive(false);
                }
                else if (wheel.skidmarkTime > 0.1f)
                {
                    wheel.getSkidmark().SetActive(true);
                }
            }
            else
            {
                // Without skidding the timer halves each frame, 0.5 → 0.25 → 0.125 → 0.0625, and
                // once it falls between 0 and 0.1 it is reset to 0 and the mark is hidden.
                wheel.skidmarkTime = wheel.skidmarkTime * 0.5f;
                if ((wheel.skidmarkTime < 0.1f) && (wheel.skidmarkTime > 0.0f))
                {
                    wheel.skidmarkTime = 0;
                    wheel.getSkidmark().SetActive(false);
                }
            }
        }
    }

    private void tocarBocina() 
    {
        _game.playHornSound();
        Vector3 _hitPos = gameObject.transform.position;
        _hitPos.y = 0.5f;
        // The horn reaches 20 units straight ahead at height 0.5, and every traffic car hit along
        // that line is asked to make way.
        RaycastHit[] _hit = Physics.RaycastAll(_hitPos,Vector3.forward,20);
        foreach (RaycastHit hit2 in _hit) {
            if (hit2.collider.gameObject.tag == "IACar") {
                IACarController _IACTemp = hit2.collider.gameObject.GetComponent<IACarController>();
                _IACTemp.darLugar();
            }
        }
    }

    // ColorRearLights cambia el color de las luces traseras
    private void ColorRearLights(Color pColor, bool pEnabled)
    {
        // Colour and enabled state are set together on every rear light, so a light turned off
        // here returns red when turned back on during braking.
        for (int i = 0; i < rearLights.Length; i++)
        {
            rearLights[i].color = pColor;
            rearLights[i].enabled = pEnabled;
        }
    }

    // getMaterialReflectionColor setea la reflexion en los colores de pintura de todos los autos
    private Color getMaterialReflectionColor() {
        // Paint reflection is a dim grey of 0.1, lowered to 0.025 only for night races; the
        // upgrade screen always uses the daytime value.
        Color _color = new Color(0.1f, 0.1f, 0.1f, 1);
            
        if ((Configuration.Instance.getNightMode()) && (_inGame))
        {
            _color.r = 0.025f;
            _color.g = 0.025f;
            _color.b = 0.025f;
        }

        return _color;
    }

    // setIACarRaceColor setea la pintura a IACarRace
    private void setIACarRaceColor()
    {
        _body.GetComponent<Renderer>().material = _pinturaIACarRace;
        _body.GetComponent<Renderer>().material.SetColor("_ReflectColor", getMaterialReflectionColor());
    }

    /// <summary>
    /// Returns 1, −1 or 0 from five rays. The two diagonal rays look 5 units outward from ±1 on x
    /// and are checked first for "Road". After that comes the centre ray, then the ±1.2 side rays,
    /// which look for traffic, cows or the "Transversal Car".
    /// </summary>
    private int getIACarSensor()
    {
        BoxCollider _boxMegaSize = gameObject.GetComponent<Collider>() as BoxCollider;
        Vector3 _forward;
        Vector3 _position = gameObject.transform.position;

        float _range = 5;

        _forward = Vector3.forward;

        // Forward rays reach 0.35 × forward speed, for example 14 units at 40, and 5 when stopped.
        if (GetComponent<Rigidbody>().velocity.z > 0)
        {
            _range = GetComponent<Rigidbody>().velocity.z * 0.35f;
        }

        _position.z = _position.z + _boxMegaSize.size.z * 0.4f;
        _position.y = 0.5f;

        SensorLeft = Physics.RaycastAll(new Vector3(_position.x - 1.2f, _position.y, _position.z), _forward, _range);

        SensorMedium = Physics.RaycastAll(_position, _forward, _range);

        SensorRight = Physics.RaycastAll(new Vector3(_position.x + 1.2f, _position.y, _position.z), _forward, _range);

        SensorDiagDer = Physics.RaycastAll(new Vector3(_position.x + 1f, _position.y, _position.z), new Vector3(_forward.x + 0.3f, _forward.y, _forward.z), 5);
        
        SensorDiagIzq = Physics.RaycastAll(new Vector3(_position.x - 1f, _position.y, _position.z), new Vector3(_forward.x - 0.3f, _forward.y, _forward.z), 5);

        foreach (RaycastHit hit in SensorDiagDer)
        {
            if (hit.collider.gameObject.tag == "Road")
            {
                return 1;
            }
        }
        foreach (RaycastHit hit in SensorDiagIzq)
        {
            if (hit.collider.gameObject.tag == "Road")
            {
                return -1;
            }
        }

        // When a car is directly ahead, a blocked right side gives 1 and a left side blocked by an
        // IACar gives −1. Otherwise the choice is random: Random.Range(0,2) is 0 or 1, which maps
        // to −1 or 1.
        foreach (RaycastHit hit in SensorMedium)
        {
            if (hit.collider.gameObject.tag == "IACar")
            {
                RaycastHit[] otherSensors = SensorRight;
                foreach (RaycastHit hit2 in otherSensors)
                {
                    if (hit2.collider.gameObject.tag == "IACar" || hit2.collider.gameObject.tag == "cow" || hit2.collider.gameObject.name == "Transversal Car")
                    {
                        return 1;
                    }
                }
                
                otherSensors = SensorLeft;
                foreach (RaycastHit hit3 in otherSensors)
                {
                    if (hit3.collider.gameObject.tag == "IACar")
                    {
                        return -1;
                    }
                }
                return Random.Range(0,2) * 2 - 1;
            }
        }
        foreach (RaycastHit hit in SensorRight)
        {
            if (hit.collider.gameObject.tag == "IACar" || hit.collider.gameObject.tag == "cow" || hit.collider.gameObject.name == "Transversal Car")
            {
                return 1;
            } 
        }
        foreach (RaycastHit hit in SensorLeft)
        {
            if (hit.collider.gameObject.tag == "IACar" || hit.collider.gameObject.tag == "cow" || hit.collider.gameObject.name == "Transversal Car")
            {
                return -1;
            }
        }
        return 0;
    }

    // este metodo es llamado por store para cambiar el color del auto del player
    public bool setPlayerColor(int pId)
    {
        // Accepts only indexes inside _pinturas; any other id, including negatives, leaves the
        // paint unchanged and returns false.
        bool _isOk = false;
        if ((pId > -1) && (pId < _pinturas.Length))
        {
            _body.GetComponent<Renderer>().material = _pinturas[pId];
            _body.GetComponent<Renderer>().material.SetColor("_ReflectColor", getMaterialReflectionColor());
            _isOk = true;
        }
        return _isOk;
    }

    /// <summary>
    /// Scans ahead with three rays, centre then half a width to each side, returning the gap to the
    /// first IACar ahead, the gap plus 100 for the player's car, or 0 when nothing is hit.
    /// </summary>
    private float detectForwardCars() 
    {
        BoxCollider _boxMegaSize = gameObject.GetComponent<Collider>() as BoxCollider;
        Vector3 _forward;

        Vector3 position = gameObject.transform.position;
        float _distance = 0;
        float _range = cAnguloMaximoRotacion;
        _forward = Vector3.forward;

        if (GetComponent<Rigidbody>().velocity.z > 0)
        {
            _range = GetComponent<Rigidbody>().velocity.z * 0.5f;
        }
        
        position.z = position.z + _boxMegaSize.size.z * 0.4f;
        position.y = 0.5f;
        
        Debug.DrawRay(position,(_forward*_range),Color.green);
        RaycastHit[] Sensor = Physics.RaycastAll(position,_forward,_range);
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {
                
                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }

            }
        }
        
        position.x = position.x + (_boxMegaSize.size.x*0.5f);
        
        Sensor = Physics.RaycastAll(position,_forward,_range);
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {
                    
                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }

            }
        }
        
        
        position.x = position.x - (_boxMegaSize.size.x);
        
        Sensor = Physics.RaycastAll(position,_forward,_range);
        foreach (RaycastHit hit in Sensor) {
            if (hit.collider.gameObject != gameObject) {

                if (hit.collider.gameObject.tag == "IACar")
                {
                    if (hit.collider.gameObject.transform.position.z > transform.position.z)
                    {
                        return( _distance = hit.collider.gameObject.transform.position.z - transform.position.z);
                    }
                }
                else if (hit.collider.gameObject.tag == "PlayerCar")
                {
                    return (_distance = hit.collider.gameObject.transform.position.z-transform.position.z + 100);
                }
                
            }
        }

        return _distance;
    }

    void OnCollisionEnter (Collision col) 
    {
        // A traffic car is marked as hit only once, and only the player's first contact with a
        // given car costs health, shakes the camera, halves speed, plays a crash and spawns
        // sparks.
        if (col.gameObject.tag == "IACar")
        {
            IACarController _tempGet = col.gameObject.GetComponent<IACarController>(); 
            if (!_tempGet.getCollision())
            {
                _tempGet.setCollision();
            }

            float _speedKPH = Mathf.Abs(speedometer.KPH);
            if ((tag == "PlayerCar") && (!_tempGet.getPlayerCarCollision()))
            {
                _tempGet.setPlayerCarCollision();
                _game.reduceHealth(_speedKPH);
                _camara.setCollision(_speedKPH);
                // para que no se desaparezca tanto en la colisión
                GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity * 0.5f;

                _game.playCrashSound();

                GameObject _Sparks = Instantiate(_sparkPrefab, new Vector3(col.contacts[0].point.x,0.5f,col.contacts[0].point.z), Quaternion.identity) as GameObject;
                _Sparks.transform.parent = transform;
            }
            
            // The struck car is spun away from this one and slowed to 10% of this car's velocity
            // on every contact. At 100 KPH with this car on its left, the sign is −1, giving an
            // angular speed of +10 on y.
            float _xSignoAngulo = 1f;
            if ( gameObject.transform.position.x < col.gameObject.transform.position.x ) 
            {
                _xSignoAngulo = -1f;
            }
            if (col.gameObject.GetComponent<Rigidbody>() != null)
            {
                col.gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (-10*_xSignoAngulo*_speedKPH*0.01f), 0);
                col.gameObject.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity*0.1f;
            }
        }
        else if ((col.gameObject.name == "Transversal Car") || (col.gameObject.tag == "cow"))
        {
            // Cross traffic and cows always halve this car's speed and spawn sparks; only the
            // player also loses health equal to its speed in KPH.
            float _speedAuxiliar = Mathf.Abs(speedometer.KPH);
            if (tag == "PlayerCar")
            {
                _game.reduceHealth(_speedAuxiliar);
                _camara.setCollision(_speedAuxiliar);
                _game.playCrashSound();
            }
            // para que no se desaparezca tanto en la colisión
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity*0.5f;

            GameObject _Sparks = Instantiate(_sparkPrefab, new Vector3(col.contacts[0].point.x,0.5f,col.contacts[0].point.z), Quaternion.identity) as GameObject;
            _Sparks.transform.parent = transform;
        }
    }

    // Posee la colision entre ambos auto, generando el choque entre los mismos en un sistema con fisica
    void OnCollisionStay (Collision collisionInfo) 
    {
        // Each physics step of contact pushes the player 0.05 × timeScale sideways, away from the
        // other car, so overlapping cars separate even while the velocity code keeps steering them
        // together.
        Collider _iaCar = collisionInfo.collider;

        if (tag == "PlayerCar") 
        {
            if (_iaCar.tag == "IACar" || _iaCar.tag == "IACarRace")
            {
                Vector3 _movimiento = gameObject.GetComponent<Rigidbody>().position;
                
                if (_iaCar.transform.position.x < transform.position.x) 
                {
                    _movimiento.x = _movimiento.x + (0.05f * Time.timeScale);
                }
                else 
                {
                    _movimiento.x = _movimiento.x - (0.05f * Time.timeScale);
                }
                transform.position = _movimiento;
            }
        }
    }

    /// <summary>
    /// Gets the inputer.
    /// </summary>
    /// <returns>The inputer.</returns>
    public Inputer getInputer()
    {
        return inputer;
    }

    /// <summary>
    /// Gets the type of the car.
    /// </summary>
    /// <returns>The car type.</returns>
    public ePlayerCarType getCarType()
    {
        return _carType;
    }

    /// <summary>
    /// Pairs the visible wheel mesh with its WheelCollider and carries the per-wheel state that
    /// WheelActions updates each frame.
    /// </summary>
    [System.Serializable]
    public class Wheel
    {
        public Transform transform;
        public WheelCollider collider;
        public float rotationValue;
        public float skidmarkTime;
        public ParticleSystem psSmoke;
        public bool isFront;
        public bool isLeft;

        private GameObject _skidmark;
        public GameObject getSkidmark()
        {
            return _skidmark;
        }

        public void setSkidmark()
        {
            // The skidmark is parented to the wheel's parent, not the wheel, so it does not spin
            // with the mesh; it sits radius − 0.2 below the wheel centre, for example 0.2 below
            // with radius 0.4.
            _skidmark = Instantiate(GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getSkidMark()) as GameObject;
            _skidmark.transform.parent = transform.parent;
            _skidmark.transform.position = transform.position - new Vector3(0,collider.radius-0.2f,0);
        }
    }

    /// <summary>
    /// Base force and RPM limit grow by the upgrade coefficient per level: with a coefficient of
    /// 0.1, a base force of 100 at level 2 reads as 120.
    /// </summary>
    [System.Serializable]
    public class Engine
    {
        [SerializeField]
        private float _force;
        public float[] gearRatios;
        public int currentGear;
        [SerializeField]
        private float _maxRPM;
        public float minRPM;
        public float RPM;

        // atributos para gestionar los upgrades
        private int upgradeLevel;

        public float force
        {
            get { return (_force * (1 + (Common.cCoeficienteUpgrade * upgradeLevel))); }
            // Assigning to force adds to the base force instead of replacing it; nitro relies on
            // this to add 200 and later subtract 200.
            set { _force += value; }
        }

        public float maxRPM
        {
            get { return (_maxRPM * (1 + (Common.cCoeficienteUpgrade * upgradeLevel))); }
        }

        public void upgrade(int pLevel)
        {
            upgradeLevel = pLevel;
        }

        /// <summary>
        /// The level getters return RPM limits scaled by 0.01: current, unupgraded, at maximum
        /// upgrade, and one level higher, which does not go past the maximum.
        /// </summary>
        public float getLevel() {
            return (maxRPM*0.01f);
        }

        public void setmaxRPM(float val) {
            _maxRPM = _maxRPM + val;
        }

         public float getOriginalLevel() {
            return (_maxRPM*0.01f);
        }

        public float getMaxLevel() {
            return (_maxRPM*(1+(Common.cCoeficienteUpgrade*Common.cMaxUpgrade))*0.01f);
        }

        public float getNextLevel() {
            int  _newUpgradeLevel;

            if (upgradeLevel == Common.cMaxUpgrade)
            {
                _newUpgradeLevel = upgradeLevel;} 
            else 
            {
                _newUpgradeLevel = upgradeLevel + 1;
            }

            return (_maxRPM*(1+(Common.cCoeficienteUpgrade*_newUpgradeLevel))*0.01f);
        }
    }

    /// <summary>
    /// Brake force rises by a flat 2.5 per upgrade level, so a base of 10 at level 3 gives 17.5;
    /// the level getters mirror the Engine ones without the 0.01 scale.
    /// </summary>
    [System.Serializable]
    public class BreakSystem
    {
        [SerializeField]
        private float _breakForce;

        // atributos para gestionar los upgrades
        private int upgradeLevel;

        public float breakForce
        {
            get { return (_breakForce + (2.5f * upgradeLevel)); }
        }

        public void upgrade(int pLevel)
        {
            upgradeLevel = pLevel;
        }

        public float getLevel() {
            return (breakForce*1);
        }

      public float getOriginalLevel() {
            return (_breakForce*1);
        }

        public float getMaxLevel() {
            return (_breakForce+(2.5f*Common.cMaxUpgrade));
        }

        public float getNextLevel() {
            int  _newUpgradeLevel;

            if (upgradeLevel == Common.cMaxUpgrade)
            {_newUpgradeLevel = upgradeLevel;} 
            else 
            {
                _newUpgradeLevel = upgradeLevel + 1;
            }

            return (_breakForce + (2.5f * _newUpgradeLevel));
        }
    }

    /// <summary>
    /// Handling grows the same flat 2.5 per level; its value drives sideways acceleration, decay
    /// and the sideways speed cap in Update.
    /// </summary>
    [System.Serializable]
    public class Handling
    {
        [SerializeField]
        private float _handlingForce;

        // atributos para gestionar los upgrades
        private int upgradeLevel;

        public float handlingForce
        {
            get { return (_handlingForce + (2.5f * upgradeLevel)); }         
        }

        public void upgrade(int pLevel)
        {
            upgradeLevel = pLevel;
        }

        public float getLevel() {
            return (handlingForce*1);
        }

         public float getOriginalLevel() {
            return (_handlingForce*1);
        }

        public float getMaxLevel() {
            return (_handlingForce+(2.5f*Common.cMaxUpgrade));
        }

        public float getNextLevel() {
            int  _newUpgradeLevel;

            if (upgradeLevel == Common.cMaxUpgrade)
            {_newUpgradeLevel = upgradeLevel;} 
            else 
            {
                _newUpgradeLevel = upgradeLevel + 1;
            }

            return (_handlingForce + (2.5f * _newUpgradeLevel));
        }
    }

    // variable que toda la informacion del controlador del auto
    public class Inputer
    {
        /// <summary>
        /// Filled by input code or by the AI routine and read once per frame by Update, which
        /// clears both axes at the end of the frame.
        /// </summary>
        public bool handbreak;
        public float vertical;
        public float horizontal;
        public bool horn;
        public bool nitro;
        
        /// <summary>
        /// The parameter order is vertical first, then horizontal.
        /// </summary>
        public void SetAxis(float pVertical, float pHorizontal)
        {
            horizontal = pHorizontal;
            vertical = pVertical;
        }

        public void SetHorn(bool pHorn)
        {
            horn = pHorn;
        }

        public void SetNitro(bool pNitro){
            nitro = pNitro;
        }
    }

    // variables que miden la velocidad
    public class Speedometer
    {
        /// <summary>
        /// Only the z component is kept, so Distance is the forward distance since the last call;
        /// lastPos starts at the origin, so the first call measures from z 0.
        /// </summary>
        Vector3 lastPos;
        public float KPH;
        public float MPH;
        public float Distance;

        public void CalcSpeed(Vector3 currentPosition, float pVelocity)
        {
            currentPosition.x = 0;
            currentPosition.y = 0;
            Distance = Vector3.Distance(lastPos, currentPosition);
            lastPos = currentPosition;

            // KPH is twice the forward velocity and MPH divides by 1.609344 km per mile, so a
            // speed of 30 gives 60 KPH and about 37.3 MPH.
            KPH = pVelocity * 2;
            MPH = KPH / 1.609344f;
        }
    }

    // Es un Data Object que se encarga de realizar los calculos del nitro
    [System.Serializable]
    public class Nitro {
        // instancia del game
        private Game _game;

        // representa el nivel del nitro en el momento actual
        [SerializeField]
        private float NivelNitro;
        
        // representa el estado del nitro, si esta en uso o no 
        private bool NitroOn;

        // es el máximo de nitro que se puede cargar
        [SerializeField]
        private float MaxNitro  = 100f;
        // es la cantidad consumida de nitro
        [SerializeField]
        private float ConsumoNitro = 0.1f;

        // inicializa o asigna la Ref de Game
        public void init(Game val)
        {
        	_game = val;
    	}

        /// <summary>
        /// Refills are passed to Game only while its nitro is below MaxNitro, but any negative
        /// value always goes through and is replaced by −ConsumoNitro. At 60 frames per second that
        /// burns 6 units each second.
        /// </summary>
        public void SetNitro(float val) {
            if ((_game.getNitro() < MaxNitro)||( val < 0 )) {
                if (val < 0) {
                NivelNitro = (ConsumoNitro*-1);
                } else {
                NivelNitro = val;
                }
                
                _game.setNitro(NivelNitro);
            }
        }
        
        public void ExecNitro(CarController.Engine _engine)
        {
            // Raises the base force by 200 and the base RPM limit by 1000, both then scaled by the
            // upgrade factor. The nitro sound starts only when its source is nearly silent and
            // more than 3 units of nitro remain.
            NitroOn = true;
            _engine.force = 200;
            _engine.setmaxRPM(1000);

            if (_game.AudioSourceNitro.GetComponent<AudioSource>().volume <= 0.02f && _game.getNitro() > 3f) {
				_game.playBackNitroSound();
            }
        }
        
        public void BackNitro(CarController.Engine _engine)
        {
            // Takes back exactly what ExecNitro added, so each ExecNitro must be matched by one
            // BackNitro or the engine stays boosted.
            NitroOn = false;
            _engine.force = -200;
            _engine.setmaxRPM(-1000);
        }     

        public bool getNitroOn() {
            return NitroOn;
        }
        
        /// <summary>
        /// Returns the charge kept in Game, not the NivelNitro field, which only holds the last
        /// amount passed to Game.
        /// </summary>
        public float getNivelNitro() {
            return _game.getNitro();
        }
    }
}
