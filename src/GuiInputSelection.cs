/*
 * Shows the control-scheme choice before a race starts. Each of the three buttons stores a turn
 * and acceleration pair in Configuration, and the buttons are re-highlighted from the stored mode.
 * Play marks the screen as shown and enters the race, and back returns to time selection. Taps act
 * when the touch ends, using a ray from the GUI camera.
 */
using UnityEngine;

public class GuiInputSelection : MonoBehaviour
{
	[SerializeField] private LayerMask Layer;
	
	[SerializeField] private GameObject _btn_back;
	[SerializeField] private GameObject _btn_play;
	
	[SerializeField] private GameObject _btn_input1;
	[SerializeField] private GameObject _btn_input2;
	[SerializeField] private GameObject _btn_input3;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Scales the GUI root to the configured screen factors.
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1f);


		// Highlights whichever scheme is already stored when the screen opens.
		loadBtn_modes();
	}
	
	// Update is called once per frame
	void Update ()
	{
		leerTouch();
	}
	
	/// <summary>
	/// Writes both halves of the scheme and then re-highlights, so the screen always mirrors
	/// Configuration.
	/// </summary>
	private void setInputMode(eInputMode turn, eInputMode acceleration)
	{
		Configuration.Instance.setTurnMode(turn);
		Configuration.Instance.setAccelerationMode(acceleration);
		
		loadBtn_modes();
	}
	
	/// <summary>
	/// Resets all three buttons and lights only the one matching the stored pair. A pair matching
	/// no button leaves all of them unlit.
	/// </summary>
	private void loadBtn_modes()
	{
		sInputMode mode = Configuration.Instance.getInputMode();
		
		BtnController bc_input1 = _btn_input1.GetComponent<BtnController>();
		BtnController bc_input2 = _btn_input2.GetComponent<BtnController>();
		BtnController bc_input3 = _btn_input3.GetComponent<BtnController>();
		
		bc_input1.changeSprite(false);
		bc_input2.changeSprite(false);
		bc_input3.changeSprite(false);
		
		if(mode.turnMode == eInputMode.turnAccelerometer && mode.accelerateMode == eInputMode.accelerateTouchArea)
		{
			bc_input1.changeSprite(true);
		}
		
		if(mode.turnMode == eInputMode.turnTouchButton && mode.accelerateMode == eInputMode.accelerateTouchButton)
		{
			bc_input2.changeSprite(true);
		}
		
		if(mode.turnMode == eInputMode.turnTouchArea && mode.accelerateMode == eInputMode.accelerateAutomatic)
		{
			bc_input3.changeSprite(true);
		}
	}
	
	/// <summary>
	/// Casts a 10-unit ray, limited to Layer, from the camera named "GUI Camera", and acts on the
	/// name of the object it hits.
	/// </summary>
	void OnPointerDown(Vector3 position)
	{
	    foreach (Camera cam in Camera.allCameras) {
		if (cam.name == "GUI Camera")
				{
						Ray ray = cam.ScreenPointToRay(position);
						RaycastHit hitInfo = new RaycastHit();
						bool hit = Physics.Raycast(ray, out hitInfo, 10f, Layer);
						if (hit)
						{
							GameObject pressed = hitInfo.transform.gameObject;
							switch(pressed.name)
							{
								case "btn_play":
									// The screen is flagged as shown before loading the race, so
									// the flag is already stored when the race begins.
									Configuration.Instance.setInputSelectionShowed();
									Configuration.Instance.loadIngame();
									break;
								case "btn_back":
									Application.LoadLevel("SceneTimeSelection");
									break;
								case "btn_inputmode1":
									setInputMode(eInputMode.turnAccelerometer, eInputMode.accelerateTouchArea);
									break;
								case "btn_inputmode2":
									setInputMode(eInputMode.turnTouchButton, eInputMode.accelerateTouchButton);
									break;
								case "btn_inputmode3":
									setInputMode(eInputMode.turnTouchArea, eInputMode.accelerateAutomatic);
									break;
							}
						}
				}
			}
	}
	
	/// <summary>
	/// No Escape handling here; only touches that end trigger a tap.
	/// </summary>
	void leerTouch()
	{
		foreach(Touch touch in Input.touches){
			
			Vector3 position = Vector3.zero;
			
			position.x = touch.position.x;
			position.y = touch.position.y;
			

			if(touch.phase == TouchPhase.Ended){
				OnPointerDown(position);
			}
		}
	}
}
