/*
 * Drives one pooled traffic car on a road of lanes numbered 1 to 4. FixedUpdate moves it along z
 * at its velocity and slides it toward its lane's x centre. Update uses raycasts to brake for
 * cars, crossing traffic and cows, eases velocity toward a lane-based target, reverts blocked lane
 * changes and sets the lights from flags cleared every frame. Lane centres use the road width and
 * lane count read in Start, so the lane and speed setters need Start to have run. A collision
 * stops scripted movement and adds a heavy Rigidbody; setIsActive(false) resets the car for reuse.
 */
using UnityEngine;
using System;

public class IACarController : MonoBehaviour {

    /// <summary>
    /// Scene objects for the car's four lights; ColorTurnLights and ColorBrakeLights switch them
    /// with SetActive on every active frame.
    /// </summary>
    [System.Serializable]
    public class IACarLight
    {
        public GameObject TurnLeft;
        public GameObject TurnRight;
        public GameObject BrakeLeft;
        public GameObject BrakeRight;
    }

    /// <summary>
    /// Layer filter used only by the downward ray in detectForwardCars and by the rays in
    /// detectSideCars; every other raycast hits all layers.
    /// </summary>
    [SerializeField]
    LayerMask m_mask;

    #region Variables
    /// <summary>
    /// Yaw in degrees, applied about the up axis each FixedUpdate; only setForward(false) sets it,
    /// to 180, and init puts it back to 0.
    /// </summary>
    private float _angulo;
    /// <summary>
    /// True when the car travels toward +z; it picks ray directions and decides which cars count as
    /// ahead.
    /// </summary>
    private bool _forward;
    /// <summary>
    /// Once setCollision sets this, moveCar and the driving part of Update stop, leaving brake
    /// lights, hazard blinking and the horn until init clears it.
    /// </summary>
    private bool _colision;
    private bool _playerCarCollision;
    private bool _isActive;
    /// <summary>
    /// Blink phase shared by both turn lights.
    /// </summary>
    private bool _blinkTurnLigths;
    /// <summary>
    /// Per-frame request flags: Update sets them and clears them at its end, so a light stays on
    /// only while its condition holds each frame.
    /// </summary>
    private bool _ligthsTurnEnabled;
    private bool _ligthsBrakeEnabled;
    private bool _ligthsEmergencyEnabled;
    private float _ligthsTimer;
    /// <summary>
    /// setCollision starts this at 0.5, so the first horn sounds about half a second after impact
    /// and then about once a second.
    /// </summary>
    private float _hornTimer;
    /// <summary>
    /// Half a lane's width; a road 12 wide with 4 lanes gives 12 / 4 * 0.5 = 1.5.
    /// </summary>
    private float _desplazamientoCarril;

    /// <summary>
    /// Signed speed along z; negative for cars moving toward -z.
    /// </summary>
    private float velocity;
    private float _targetVelocity;
    /// <summary>
    /// Lane width * lane number - half lane width; with the 12-wide, 4-lane road, lane 2 gives 3 *
    /// 2 - 1.5 = 4.5.
    /// </summary>
    private float _targetPosX;
    /// <summary>
    /// Only lanes 1 to 4 have speeds in setVelocity and partner lanes in cambiarCarril.
    /// </summary>
    private int _numeroCarril;

    private bool _nightMode;
    
    /// <summary>
    /// Keeps cambiarCarrilAutomatico rescheduling itself every 7 seconds until init clears it.
    /// </summary>
    private bool cambioCarrilAutomatico;
    
    private Game _game;
    private eGameMode _gameMode;

    public IACarLight _lights;

    /// <summary>
    /// Set when the object named "Transversal Car" is in a forward ray. It makes Update brake ten
    /// times harder, and it is cleared only after such a brake is applied at non-zero velocity.
    /// </summary>
    private bool transversaldetect;

    #endregion

    // Use this for initialization
    private void Start() 
    {
        // The scene must contain a GameObject named "Game" that carries a Game component.
        _game = GameObject.Find("Game").GetComponent<Game>();
        _gameMode = Configuration.Instance.getGameMode();
        _desplazamientoCarril = _game.AnchoRoad / _game.CantidadCarriles * 0.5f;
        _nightMode = Configuration.Instance.getNightMode();

    }

    #region Init

    /// <summary>
    /// Returns the car to its idle pool state. It removes the Rigidbody left by a crash and cancels
    /// the repeating automatic lane change. _targetPosX and _hornTimer keep their values until the
    /// next setNumeroCarril or collision.
    /// </summary>
    private void init()
    {
        Destroy(gameObject.rigidbody);
        _colision = false;
        _playerCarCollision = false;
        _angulo = 0;
        _isActive = false;
		velocity = 0;
		_numeroCarril = 0;
		_targetVelocity = 0;
		_forward = false;
        cambioCarrilAutomatico = false;
        _blinkTurnLigths = false;
        _ligthsTurnEnabled = false;
        _ligthsBrakeEnabled = false;
        _ligthsEmergencyEnabled = false;
        _ligthsTimer = 0f;
        CancelInvoke("cambiarCarrilAutomatico");
    }

    #endregion

    // Update is called once per frame
    void FixedUpdate() {
		// After a crash the scripted movement stops and only physics acts on the added Rigidbody.
		if(!_colision && _isActive)
            moveCar(Time.fixedDeltaTime);
	}

	void Update()
	{
        updateEngineSound();

		if(_isActive)
		{
			if(!_colision)
			{
				// A lateral distance above 0.01 means a lane change is under way; within half a
				// lane of the centre, setVelocity adopts the new lane's speed and direction.
				float posX = Mathf.Abs(gameObject.transform.position.x - _targetPosX);
				if(posX > 0.01f)
				{
                    _ligthsTurnEnabled = true;
					if(posX < _desplazamientoCarril)
					{
						setVelocity();
					}
				}
				// The checks are exclusive: something ahead takes priority over cows, and velocity
				// recovers toward the target only when neither is seen.
				if(detectForwardCars())
				{
                    if(transversaldetect)
                    {
                        // dt * 10 scales velocity by max(0, 1 - 20 * deltaTime): at 0.02 s per
                        // frame 60% remains, and a frame of 0.05 s or longer stops the car.
                        if(getVelocity() != 0f)
                        {
                            reduceVelocity(Time.deltaTime * 10);
                            transversaldetect = false;
                        }
                    }
                    else
                    {
					    // Normal braking keeps 1 - 2 * deltaTime of the speed, which is 96% at
					    // 0.02 s.
					    reduceVelocity(Time.deltaTime);
                    }
                    _ligthsBrakeEnabled = true;
				}
                else if(detectCows())
                {
                    if(getVelocity() != 0f)
                    {
                        reduceVelocity(Time.deltaTime * 10);
                        transversaldetect = false;
                    }
                    _ligthsBrakeEnabled = true;
                }
				else
				{
					// Closes a deltaTime fraction of the gap each frame; from 30 toward 50 at 0.02
					// s the speed gains 0.4, and the step shrinks as it nears the target.
					velocity += (_targetVelocity - velocity)*Time.deltaTime;
				}
				// A blocked target lane makes cambiarCarril switch to the partner lane, sending
				// the car back where it came from.
				if(detectSideCars())
				{
					cambiarCarril();
				}

			}
            else
            {
				_ligthsBrakeEnabled = true;
                _ligthsEmergencyEnabled = true;
                _hornTimer += Time.deltaTime;
                if(_hornTimer > 1.0f)
                {
                    // The horn sounds only while updateEngineSound keeps the audio source enabled.
                    if(audio.enabled)
                        audio.PlayOneShot(_game.IACarHornSound);
                    _hornTimer = 0;
                }
            }
            if(_ligthsEmergencyEnabled || _ligthsTurnEnabled)
            {
                blinkTurnLigths();
            }
            // pLeft is true when the car is right of its target and moving forward, or left of it
            // and moving backward; hazard mode ignores it.
            ColorTurnLights((_ligthsTurnEnabled),_ligthsEmergencyEnabled,(gameObject.transform.position.x > _targetPosX) == _forward);
            ColorBrakeLights(_ligthsBrakeEnabled);
            _ligthsTurnEnabled = false;
            _ligthsBrakeEnabled = false;
            _ligthsEmergencyEnabled = false;
		}
	}

    #region Sound

    /// <summary>
    /// Only the z distance to the player car is compared with the source's maxDistance, and
    /// inactive cars are always silent.
    /// </summary>
    public void updateEngineSound()
    {
        if((Mathf.Abs(transform.position.z - _game.getPlayerCar().transform.position.z) < audio.maxDistance))
        {
            audio.enabled = (true && _isActive);
        }
        else
            audio.enabled = false;
    }

    #endregion

    #region Movimiento
	
    /// <summary>
    /// Advances z at a fixed height of 0.1, then steps x toward the lane centre at 1.5 units per
    /// second; a 3-unit lane change takes about 2 seconds.
    /// </summary>
    void moveCar(float deltaTime)
    {
		Vector3 newPos = gameObject.transform.position;
        newPos.y = 0.1f;
        newPos.z += velocity * deltaTime;
        transform.position = newPos;
		// lateral
        newPos.x = _targetPosX;
        float _rotSpeed = 1.5f;
        transform.position = Vector3.MoveTowards(gameObject.transform.position,newPos, _rotSpeed * deltaTime);
        gameObject.transform.rotation = Quaternion.AngleAxis(_angulo,Vector3.up);   
    }
	#endregion
	
	#region Colisiones
	/// <summary>
	/// Returns true when something ahead calls for braking. Both rays start half a collider length
	/// from the centre, toward -z when _forward. The first is a 4-unit masked ray straight down
	/// from height 4. The second runs along the travel direction at height 0.5, 30 units plus the
	/// car length forward or 60 plus it backward. Other AI cars count only if their centre is ahead
	/// in the travel direction; the player car and "Transversal Car" always count.
	/// </summary>
	bool detectForwardCars(){
		BoxCollider bCollider = (BoxCollider)gameObject.collider;
		Vector3 direction;
		Vector3 origen = gameObject.transform.position;
		bool retorno = false;
		if(_forward)
		{
			origen.z -=  bCollider.size.z * 0.5f;
		}
		else
		{
			origen.z +=  bCollider.size.z * 0.5f;
		}
		direction = Vector3.down;
		float size =  4f;
		
		origen.y = 4f;
		RaycastHit[] Hitlist = Physics.RaycastAll(origen,direction,size,m_mask);
		
		foreach(var hit in Hitlist)
		{
			if(hit.collider.gameObject != this.gameObject)
			{
				if(hit.collider.gameObject.tag == "IACar")
				{
					if((hit.collider.gameObject.transform.position.z > transform.position.z && _forward) ||
						(hit.collider.gameObject.transform.position.z < transform.position.z && !_forward))
						retorno = true;
				}else if(hit.collider.gameObject.tag == "PlayerCar")
				{
					retorno = true;
				}               
                else if(hit.collider.gameObject.name == "Transversal Car")
                {
                    transversaldetect = true;
                    retorno = true;
                }
			}
	    }
		if(_forward)
		{
			direction = Vector3.forward;
			size =  30f;
		}
		else
		{
			direction = Vector3.back;
			size =  60f;
		}
		origen.y = 0.5f;
		Hitlist = Physics.RaycastAll(origen,direction,bCollider.size.z + size);
		
		foreach(var hit in Hitlist)
		{
			if(hit.collider.gameObject != this.gameObject)
			{
				if(hit.collider.gameObject.tag == "IACar")
				{
					if((hit.collider.gameObject.transform.position.z > transform.position.z && _forward) ||
						(hit.collider.gameObject.transform.position.z < transform.position.z && !_forward))
						retorno = true;
				}else if(hit.collider.gameObject.tag == "PlayerCar")
				{
					retorno = true;
				}
                else if(hit.collider.gameObject.name == "Transversal Car")
                {
                    transversaldetect = true;
                    retorno = true;
                }
			}
	    }
		return retorno;
	}
	
	/// <summary>
	/// Returns true while a lane change is blocked, and checks only when the car is more than 0.1
	/// from its lane's centre. A masked ray at height 0.5, starting 0.6 collider lengths toward -z,
	/// spans the remaining lateral gap. If it hits nothing, a second ray runs forward from the
	/// target lane's centre for 1.5 collider lengths. Any hit other than the car itself counts.
	/// </summary>
	bool detectSideCars(){
		BoxCollider bCollider = (BoxCollider)gameObject.collider;
		Vector3 direction;
		Vector3 origen = gameObject.transform.position;
		bool retorno = false;
		float posObj = _game.AnchoRoad / _game.CantidadCarriles * _numeroCarril - _desplazamientoCarril;
		if(Mathf.Abs(origen.x - posObj) > 0.1f)
		{
			Vector3 origenL = new Vector3(origen.x,0.5f,origen.z - bCollider.size.z*0.6f);
			if(origen.x < posObj)
			{
				direction = Vector3.right;
			}else{
				direction = Vector3.left;
			}
			RaycastHit[] Hitlist = Physics.RaycastAll(origenL,direction,Mathf.Abs(origen.x - posObj),m_mask);
			if(Hitlist.Length > 0)
			{
				foreach(var hit in Hitlist)
				{
					if(hit.collider.gameObject != this.gameObject)
						retorno = true;
				}
			}
			else
			{
				origenL.x = posObj;
				Hitlist = Physics.RaycastAll(origenL,Vector3.forward,bCollider.size.z*1.5f, m_mask);
				if(Hitlist.Length > 0)
				{
					foreach(var hit in Hitlist)
					{
						if(hit.collider.gameObject != this.gameObject)
							retorno = true;
					}
				}
			}
		}
		return retorno;
	}

    /// <summary>
    /// Returns true for a cow or the player car in the path. Three parallel rays run along the
    /// travel direction: two offset 0.6 collider widths to each side, and a centre one longer by
    /// the car length. From a point one collider length further along z, four diagonal rays built
    /// from transform.forward fan out. The two right rays react only to cows whose AIzqCow() is
    /// false, the two left rays only to cows where it is true.
    /// </summary>
    bool detectCows()
    {
        BoxCollider bCollider = (BoxCollider)gameObject.collider;
        Vector3 direction;
        Vector3 origen = gameObject.transform.position;
        bool retorno = false;
        float size =  4f;
        if(_forward)
        {
            origen.z -=  bCollider.size.z * 0.5f;
        }
        else
        {
            origen.z += bCollider.size.z * 0.5f;
        }
        if(_forward)
        {
            direction = Vector3.forward;
            size =  30f;
        }
        else
        {
            direction = Vector3.back;
            size =  60f;
        }
        origen.y = 0.5f;
        // Debug.DrawRay only draws in the Scene view: green marks a cast ray, and red redraws the
        // centre line on a hit.
        Debug.DrawRay(origen - new Vector3(((BoxCollider)collider).size.x* 0.6f,0,0) , direction * size, Color.green); 
        RaycastHit[] Hitlist = Physics.RaycastAll(origen - new Vector3(((BoxCollider)collider).size.x* 0.6f,0,0),direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject != this.gameObject)
            {
                if(hit.collider.gameObject.tag == "cow")
                {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                }
                else if(hit.collider.gameObject.tag == "PlayerCar")
                {
                    retorno = true;
                }
            }
        }
        Debug.DrawRay(origen + new Vector3(((BoxCollider)collider).size.x* 0.6f,0,0) , direction * size, Color.green); 
        Hitlist = Physics.RaycastAll(origen + new Vector3(((BoxCollider)collider).size.x* 0.6f,0,0),direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject != this.gameObject)
            {
                if(hit.collider.gameObject.tag == "cow")
                {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                }  
                else if(hit.collider.gameObject.tag == "PlayerCar")
                {
                    retorno = true;
                }
            }
        }
        Debug.DrawRay(origen , direction * size, Color.green); ;
        Hitlist = Physics.RaycastAll(origen,direction,bCollider.size.z + size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject != this.gameObject)
            {
                if(hit.collider.gameObject.tag == "cow")
                {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                }  
                else if(hit.collider.gameObject.tag == "PlayerCar")
                {
                    retorno = true;
                }
            }
        }
        if(_forward)
        {
            origen.z += bCollider.size.z;
        }
        else
        {
            origen.z -= bCollider.size.z;
        }
        direction = transform.forward +  Vector3.right;
        size =  15f;
        Debug.DrawRay(origen , direction * size, Color.blue); 
        Hitlist = Physics.RaycastAll(origen,direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject.tag == "cow")
            {
                 if(!hit.collider.gameObject.GetComponent<CowController>().AIzqCow())
                 {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                 }   
            }
        }
        direction = transform.forward  + Vector3.right * 0.5f;
        size =  30f;
        Debug.DrawRay(origen , direction * size, Color.magenta); 
        Hitlist = Physics.RaycastAll(origen,direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject.tag == "cow")
            {
                 if(!hit.collider.gameObject.GetComponent<CowController>().AIzqCow())
                 {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                 }   
            }
        }
        direction = transform.forward + Vector3.left * 0.5f;
        size =  30f;
        Debug.DrawRay(origen , direction * size, Color.white); 
        Hitlist = Physics.RaycastAll(origen,direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject.tag == "cow")
            {
                 if(hit.collider.gameObject.GetComponent<CowController>().AIzqCow())
                 {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                 }   
            }
        }
        direction = transform.forward  + Vector3.left;
        size =  15f;
        Debug.DrawRay(origen , direction * size, Color.yellow); 
        Hitlist = Physics.RaycastAll(origen,direction,size);
        foreach(var hit in Hitlist)
        {
            if(hit.collider.gameObject.tag == "cow")
            {
                 if(hit.collider.gameObject.GetComponent<CowController>().AIzqCow())
                 {
                    Debug.DrawRay(origen , direction * size, Color.red);
                    retorno = true;
                 }   
            }
        }
        return retorno;
    }
	
    /// <summary>
    /// Clamped at zero so a large dt stops the car without reversing it.
    /// </summary>
    void reduceVelocity(float dt)
    {
        velocity *= Mathf.Max(0f, 1-dt*2);   
    }
	
	/// <summary>
	/// Sets the target to half the lane's table value: lane 1 → 40, 2 → 50, 3 → 60, 4 → 45, any
	/// other → 0. In two-way mode lanes 1 and 2 run backward, and setForward then makes the target
	/// negative and halves it again, e.g. lane 2 → -25.
	/// </summary>
	public void setVelocity()
	{
		float vel = 0f;
		switch(_numeroCarril)
		{
			case 1:
			{
				vel = 80;
			break;}
			case 2:
			{
				vel = 100;
			break;}
			case 3:
			{
				vel = 120;
			break;}
			case 4:
			{
				vel = 90;
			break;}
		}
        vel /= 2;
		_targetVelocity = vel;
		if(_gameMode == eGameMode.TwoWay && _numeroCarril < 3)
		{
			setForward(false);
		}
		else
		{
			setForward(true);
		}
	}

    /// <summary>
    /// Halves once more than setVelocity, so lane 3 aims for 30, or lane 2 in two-way mode for
    /// -12.5, until a later setVelocity call restores the normal target.
    /// </summary>
    public void setVelocitySpawInicial()
    {
        float vel = 0f;
        switch (_numeroCarril)
        {
            case 1:
                {
                    vel = 80;
                    break;
                }
            case 2:
                {
                    vel = 100;
                    break;
                }
            case 3:
                {
                    vel = 120;
                    break;
                }
            case 4:
                {
                    vel = 90;
                    break;
                }
        }
        vel *= 0.5f;
        vel /= 2;
        _targetVelocity = vel;
        if (_gameMode == eGameMode.TwoWay && _numeroCarril < 3)
        {
            setForward(false);
        }
        else
        {
            setForward(true);
        }
    }

    /// <summary>
    /// Switches lane at once and then every 7 seconds until init runs.
    /// </summary>
    public void setCambioCarrilAutomatico(){
        cambioCarrilAutomatico = true;
        cambiarCarrilAutomatico();
    }
	private void cambiarCarrilAutomatico()
	{
        if(cambioCarrilAutomatico)
        {
            // The next call is scheduled before switching, and clearing cambioCarrilAutomatico or
            // CancelInvoke ends the chain.
            Invoke("cambiarCarrilAutomatico",7f);
            cambiarCarril();
        }
	}

    /// <summary>
    /// Cancelling the pending change first means repeated calls within half a second still give a
    /// single switch.
    /// </summary>
    public void darLugar()
    {
        CancelInvoke("cambiarCarril");
        Invoke("cambiarCarril",0.5f);
    }

	/// <summary>
	/// Switches between the paired lanes 1 and 2 or 3 and 4, so a change never crosses into the
	/// other pair; any other lane stays put. Only _targetPosX changes, and moveCar does the
	/// sliding.
	/// </summary>
	private void cambiarCarril()
	{
		switch(_numeroCarril)
		{
			case 1:
				++_numeroCarril;
			break;
			case 2:
				--_numeroCarril;
			break;
			case 3:
				++_numeroCarril;
			break;
			case 4:
				--_numeroCarril;
			break;
		}
		_targetPosX = _game.AnchoRoad / _game.CantidadCarriles * _numeroCarril - _desplazamientoCarril;
	}

    #endregion

    #region Ligths
    /// <summary>
    /// Flips the phase after more than 0.5 s of accumulated time, about one on-off cycle per
    /// second.
    /// </summary>
    private void blinkTurnLigths()
    {
        _ligthsTimer += Time.deltaTime;
        if(_ligthsTimer > 0.5f)
        {
            _ligthsTimer  = 0;
            _blinkTurnLigths = !_blinkTurnLigths;
        }
    }
       /// <summary>
       /// Hazard mode blinks both lights together; a turn blinks only the pLeft side; otherwise
       /// both lights are off.
       /// </summary>
       private void ColorTurnLights(bool pTurn, bool pEmergency, bool pLeft)
    {
        if(pEmergency)
        {
            _lights.TurnLeft.SetActive(_blinkTurnLigths);
            _lights.TurnRight.SetActive(_blinkTurnLigths);
        }
        else if(pTurn)
        {
            _lights.TurnLeft.SetActive( (_blinkTurnLigths && pLeft));
            _lights.TurnRight.SetActive((_blinkTurnLigths && !pLeft));
        }
        else
        {
            _lights.TurnLeft.SetActive(false);
            _lights.TurnRight.SetActive(false);
        }
    }
    private void ColorBrakeLights(bool pEnabled)
    {
        // Night mode keeps the brake lights lit.
        _lights.BrakeLeft.SetActive(pEnabled || _nightMode);
        _lights.BrakeRight.SetActive(pEnabled || _nightMode);
    }

    #endregion

    #region Getters & Setters


	/// <summary>
	/// Acts only on the first call: adds a 5000-mass Rigidbody if none exists and restarts the
	/// light and horn timers.
	/// </summary>
	public void setCollision()
	{
        if(!_colision)
        {
    		_colision = true;
            if(gameObject.rigidbody == null)
            {
                gameObject.AddComponent<Rigidbody>();
                gameObject.rigidbody.mass = 5000f;
            }
            _blinkTurnLigths = false;
            _hornTimer = 0.5f;
            _ligthsTimer = 0f;
        }
	}
	
	public bool getCollision()
	{
		return _colision;	
	}
	
    public void setPlayerCarCollision()
	{
		_playerCarCollision = true;
	}
	
	public bool getPlayerCarCollision()
	{
		return _playerCarCollision;	
	}
  
	/// <summary>
	/// Passing false negates and halves the current target and turns the car 180 degrees, repeating
	/// on every call. Passing true changes neither, so this must follow setting the target.
	/// </summary>
	public void setForward(bool pValue)
	{
        _forward = pValue;
        if(!_forward)
        {
            _targetVelocity = -_targetVelocity *0.5f;
            _angulo = 180f;
        }

	}

    public bool getForward()
    {
        return _forward;
    }
	
    public bool getIsActive()
    {
        return _isActive;
    }
	
    /// <summary>
    /// Activation only sets the flag. Deactivation also moves the car to the world origin and runs
    /// init.
    /// </summary>
    public void setIsActive(bool pValue)
	{
		_isActive = pValue;
		if(!pValue)
		{
			gameObject.transform.position = new Vector3(0,0,0);
            init();
        }
	}
	
	public float getVelocity()
	{
		return velocity;
	}
	
	public void setTargetVelocity(float pVelocity)
	{
		_targetVelocity = pVelocity;
	}
	
	public float getTargetVelocity()
	{
		return _targetVelocity;
	}
	
	/// <summary>
	/// Sets the lane and its x centre without touching speed or direction.
	/// </summary>
	public void setNumeroCarril(int pCarril)
	{
		_numeroCarril = pCarril;
        _targetPosX = _game.AnchoRoad / _game.CantidadCarriles * _numeroCarril - _desplazamientoCarril;
	}

    #endregion
}
