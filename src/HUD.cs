/*
 * Turns player input into driving axes for the player's car each frame. `Update` clears every
 * touch flag and, only while the game is in play, runs three steps in order. `leerTouch` sets the
 * flags from touches, `actualizarEjes` converts them to `ejeY` and `ejeX`, and `leerAcelerometro`
 * then replaces `ejeX` when steering is by accelerometer. The axes, horn and nitro are passed to
 * the car's inputer. `init` shows the control layout matching the configured input mode, and a
 * crash-glass overlay fades out after `setCrashGlass(true)`.
 */
using UnityEngine;

public class HUD : MonoBehaviour{
		
	[SerializeField] private LayerMask Layer;
	float ejeX, ejeY;
	bool TouchAccelerate,TouchTurnLeft,TouchTurnRight,TouchBrake,TouchHorn,TouchNitro;
	Camera _guiCamera;
	private Game _game;
	CarController car;
	[SerializeField] private GameObject Input1;
	[SerializeField] private GameObject Input2;
	[SerializeField] private GameObject Input3;
    [SerializeField]
    private GameObject _CrashGlass;
/// <summary>
/// At most one of the three layouts becomes active; any turn/accelerate combination not listed
/// below leaves all of them hidden.
/// </summary>
public void init()
{
sInputMode inputMode = Configuration.Instance.getInputMode();
		Input1.SetActive(false);
		Input2.SetActive(false);
		Input3.SetActive(false);
        _CrashGlass.SetActive(false);

		if ((inputMode.turnMode == eInputMode.turnAccelerometer) && (inputMode.accelerateMode == eInputMode.accelerateTouchArea))
			{
				Input1.SetActive(true);
			}
		if ((inputMode.turnMode == eInputMode.turnTouchButton) && (inputMode.accelerateMode == eInputMode.accelerateTouchButton))
			{
				Input2.SetActive(true);
			}
		if ((inputMode.turnMode == eInputMode.turnTouchArea) && (inputMode.accelerateMode == eInputMode.accelerateAutomatic))
			{
				Input3.SetActive(true);
			}
}
	void Start(){
        gameObject.transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);
		
		ejeX = 0;
		ejeY = 0;
		TouchAccelerate = false;
		TouchTurnLeft = false;
		TouchTurnRight = false;
		TouchBrake = false;
		TouchHorn = false;
		TouchNitro = false;

		// When several cameras are named "GUI Camera", the last one found is kept; all raycasts in
		// this class go through it.
		foreach (Camera cam in Camera.allCameras){
			if (cam.name != "GUI Camera") continue;
			_guiCamera = cam;
		}
		
		_game = GameObject.Find("Game").GetComponent<Game>();
		car = null;
		
			init();
		
		
	}

	
	/// <summary>
	/// Raycasts up to 20 units for held controls and only ever sets flags to true; `Update` clears
	/// them each frame, so a control counts only while a touch stays on it. The nitro button also
	/// sets accelerate.
	/// </summary>
	private void OnPointerHold(Vector3 position) { // called when the mouse is held down
		
		Ray ray = _guiCamera.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();

		if(Physics.Raycast(ray, out hit, 20f, Layer)){
			GameObject GO = hit.transform.gameObject;
			switch(GO.name){

				case "btn_accelerate":
					TouchAccelerate = true;
				break;
				
				case "btn_brake":
					TouchBrake = true;
				break;
				case "area_brake":
					TouchBrake = true;
				break;
				case "area_accelerate":
					TouchAccelerate = true;
				break;
								
				case "btn_left":
					TouchTurnLeft = true;
				break;
				case "btn_right":
					TouchTurnRight = true;
				break;				
				
				case "area_turn_left":
					TouchTurnLeft = true;
				break;
				case "area_turn_right":
					TouchTurnRight = true;
				break;

				case "btn_nitro":
					TouchAccelerate = true;
					TouchNitro = true;
				break;

				default:
				break;

			}
		}

	}
	
	/// <summary>
	/// Handles one-shot actions (horn, camera switch, pause) and runs only for touches in the Began
	/// phase, raycasting 10 units.
	/// </summary>
	private void OnPointerDown(Vector3 position) { // called when the mouse is pressed down on the hud
		
		Ray ray = _guiCamera.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();

		if(Physics.Raycast(ray, out hit, 10f, Layer)){
			GameObject GO = hit.transform.gameObject;
			switch(GO.name){
				
				case "btn_horn":
					TouchHorn = true;
				break;

				case "btn_camara":
					GameObject.Find("Main Camera").GetComponent<CameraController>().changeCamera();
				break;

				case "btn_pause":
					_game.setGameState(eGameState.pause);
				break;

				default:
				break;
				
			}
		}
	}
	
	private bool leerTouch(){
		
		if (Input.GetKeyDown(KeyCode.Escape))
			_game.setGameState(eGameState.pause);
	
		foreach (Touch touch in Input.touches){
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			// A touch goes to either Down or Hold, never both in one frame, so a held control
			// first registers on the frame after the touch begins. Ended and other non-Began
			// phases also reach Hold.
			if (touch.phase == TouchPhase.Began) {
				OnPointerDown(pos);
			}
			else { 
				OnPointerHold(pos);
			}
		}

		// In automatic-accelerate mode the car accelerates every frame unless a brake control is
		// touched.
		if ((Configuration.Instance.getInputMode().accelerateMode == eInputMode.accelerateAutomatic) && !TouchBrake)
			TouchAccelerate = true;

		// The result reports whether any driving control is active; `Update` does not use it.
		if ( TouchAccelerate || TouchBrake || TouchTurnRight || TouchTurnLeft )
			return true;

		return false;
	}
	
	/// <summary>
	/// Maps keyboard or joystick axes onto the same flags, with dead zones of 0.1 vertically and
	/// 0.05 horizontally. For example, x = 0.03 sets no turn flag.
	/// </summary>
	private void leerEjes(){
	float x,y;		
		//Teclado y joystick
    	x = Input.GetAxis ("Horizontal");
    	y = Input.GetAxis ("Vertical");
		
		if (y > 0.1f) TouchAccelerate = true;
		else if (y < -0.1f) TouchBrake = true;
		
		if (x > 0.05f) TouchTurnRight = true;
		else if (x < -0.05f) TouchTurnLeft = true;
		
    	actualizarEjes();
	}
	
	/// <summary>
	/// Scales tilt by 3 after a 0.1 dead zone and clamps the result to ±1. For example, 0.08 gives
	/// 0, 0.2 gives 0.6 and 0.5 gives 1.5, which clamps to 1. It returns whether accelerometer
	/// steering is active.
	/// </summary>
	private bool leerAcelerometro(){
		
		if (Configuration.Instance.getInputMode().turnMode == eInputMode.turnAccelerometer){
			//Acelerometro
			Vector3 dir = Vector3.zero;
			
			if (Mathf.Abs (Input.acceleration.x) > 0.1f) { //hay que dejar un poco de area muerta para que el coche no se marche solo
			  dir.x = Input.acceleration.x * 3;
			} else dir.x = 0;
			
			if (Mathf.Abs (dir.x) > 1)
			    dir.x = dir.x / Mathf.Abs (dir.x); //normaliza el vector que manda a los 1,-1
		
		   ejeX = dir.x;
		   return true;
		}
		return false;
	}
	
	private void actualizarEjes(){
		// When accelerate and brake are both set, accelerate wins (ejeY = 1); likewise, right wins
		// over left.
		if (TouchAccelerate) ejeY = 1;
		else if (TouchBrake) ejeY = -1;
		else ejeY = 0;
		
		// In accelerometer mode `ejeX` is left alone, so the tilt value set by `leerAcelerometro`
		// is not overwritten by touch flags.
		if (Configuration.Instance.getInputMode().turnMode != eInputMode.turnAccelerometer){ //si no estamos usando el acelerometro para girar
			if (TouchTurnRight) ejeX = 1f;
			else if (TouchTurnLeft) ejeX = -1;
			else ejeX = 0;
		}
	}
		
	void Update()
	{		
		TouchAccelerate = false;
		TouchTurnLeft = false;
		TouchTurnRight = false;
		TouchBrake = false;
		TouchHorn = false;
		TouchNitro = false;
		
		if (_game.getGameState() == eGameState.play){
			leerTouch();
			actualizarEjes();
			leerAcelerometro();
		}else{
			// Outside the play state both axes are zero, so the car below still receives input,
			// but it is neutral.
			ejeX = 0;
			ejeY = 0;
		}
        
        // The car is looked up every frame, so a change of player car is picked up on the next
        // frame.
        car = _game.getPlayerCar().GetComponent<CarController>();

        if (car != null && car.getInputer() != null)
        {
            car.getInputer().SetAxis(ejeY, ejeX);
            
            // The horn is only ever set to true here, while nitro is explicitly switched on or off
            // every frame.
            if (TouchHorn)
                car.getInputer().SetHorn(true);

            if (TouchNitro)
                car.getInputer().SetNitro(true);
            else
                car.getInputer().SetNitro(false);
        }


        // Alpha falls by 0.5 per second, so an overlay starting at alpha 1 lasts about 2 seconds.
        // Once alpha drops below 0, the overlay is hidden and alpha is reset to 1 so the next
        // activation starts fully visible.
        if (_CrashGlass.activeInHierarchy)
        {
            Color o = _CrashGlass.renderer.material.color;
            o.a -= Time.deltaTime * .5f  ;
            _CrashGlass.renderer.material.color = o;
            
            if ( o.a <0 ){
                setCrashGlass(false);
                o.a = 1;
                _CrashGlass.renderer.material.color = o;
            
            }
        }
	}

    public void setCrashGlass(bool val)
    {

        _CrashGlass.SetActive(val);
    }
}
