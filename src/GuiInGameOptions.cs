/*
 * Runs the options screen in two roles: a pause menu over a running race, or a standalone options
 * screen. Start picks the role by checking whether an object named Game exists. Taps are handled
 * when the touch ends: a ray is cast from the GUI camera and the name of the object it hits
 * selects the action. Restart and main-menu taps first ask the ads library to play the lose ad.
 * The chosen action only runs when onAdLoseClosed calls back, and _restartPressed remembers which
 * button started it. The screen registers as an ad listener in Start and unregisters in OnDestroy.
 */
using UnityEngine;

public class GuiInGameOptions : MonoBehaviour, BxLib.BxAds.IBXListener
{
	[SerializeField] private LayerMask Layer;
	[SerializeField] private GameObject _btn_back;
	[SerializeField] private GameObject _btn_mainmenu;
	[SerializeField] private GameObject _btn_resume;
	[SerializeField] private GameObject _btn_restart;
	[SerializeField] private GameObject _btn_input1;
	[SerializeField] private GameObject _btn_input2;
	[SerializeField] private GameObject _btn_input3;
	[SerializeField] private GameObject _btn_sound;
	[SerializeField] private GameObject _btn_music;
	[SerializeField] private GameObject _btn_gdpr;
	[SerializeField] private GameObject _panel_gdpr;
	[SerializeField] GameObject _btn_privacy_policy;
	/// <summary>
	/// Set once in Start. When true, the pause buttons are shown, and Escape or the close button
	/// resumes the race instead of loading the main menu.
	/// </summary>
	private bool _inGame = false;
	/// <summary>
	/// Remembers whether restart or main menu started the lose ad. onAdLoseClosed reads it once the
	/// ad has closed.
	/// </summary>
	private bool _restartPressed = false;
	/// <summary>
	/// Mirrors whether the consent panel is open, so Escape closes the panel first instead of
	/// leaving the screen.
	/// </summary>
	private bool _panel_gdpr_active = false;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Scales the whole GUI root by the configured X and Y factors and leaves Z at 1.
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1f);
		
		// The sound and music button sprites start out matching the stored settings.
		_btn_music.GetComponent<BtnController>().changeSprite(Configuration.Instance.getMusic());
		_btn_sound.GetComponent<BtnController>().changeSprite(Configuration.Instance.getSound());
		
		GameObject game = GameObject.Find("Game");
		if(game == null)
		{
			_inGame = false;
		}else{
			_inGame = true;
		}
		
		// Outside a race only the back button shows. During a race, main menu, resume and restart
		// show instead.
		setMainMenuOptions(!_inGame);
		
		loadBtn_modes();

		// GDPR
		if( _inGame || !BxLib.BxAds.BxAds.GetInstance().isConsentAccepted() )
		{
			_btn_gdpr.SetActive( false );
			_btn_privacy_policy.transform.localPosition = new Vector3( 0, _btn_privacy_policy.transform.localPosition.y, _btn_privacy_policy.transform.localPosition.z );
		}
		// Hiding also clears _panel_gdpr_active, so the first Escape press acts on the screen
		// itself.
		HideGDPR();

		// AD Delegate
		BxLib.BxAds.BxAds.GetInstance().AddListener( this );
	}
	
	// Update is called once per frame
	void Update ()
	{
		leerTouch();
	}
	
	/// <summary>
	/// Stores both halves of the control scheme, then refreshes the highlights so the tapped button
	/// lights at once.
	/// </summary>
	private void setInputMode(eInputMode turn, eInputMode acceleration)
	{
		Configuration.Instance.setTurnMode(turn);
		Configuration.Instance.setAccelerationMode(acceleration);
		
		loadBtn_modes();
	}
	
	/// <summary>
	/// Clears all three highlights, then lights the one button whose turn and acceleration pair
	/// matches the stored mode. If the stored pair matches none of them, for example accelerometer
	/// turning with automatic acceleration, all three stay unlit.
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
	/// Saves the player's data and stops the music before loading car selection. It also sets
	/// Time.timeScale back to 1.
	/// </summary>
	private void mainMenu()
	{
		GameObject.Find("Game").GetComponent<Game>().SavePlayerGameInfo();

		GameObject.Find("Game").GetComponent<Game>().setMusic(false);
		Application.LoadLevel("SceneCarSelection");
		Time.timeScale = 1;
	}
	/// <summary>
	/// Saves, then reinitialises the existing Game in place instead of reloading the scene. This
	/// overlay is not destroyed here.
	/// </summary>
	void BtnRestart()
	{
		GameObject.Find("Game").GetComponent<Game>().SavePlayerGameInfo();

		GameObject.Find("Game").GetComponent<Game>().init();
	}

	public void setMainMenuOptions(bool pValue)
	{
		_btn_back.gameObject.SetActive(pValue);
		
		_btn_mainmenu.gameObject.SetActive(!pValue);
		_btn_resume.gameObject.SetActive(!pValue);
		_btn_restart.gameObject.SetActive(!pValue);
	}
	
	/// <summary>
	/// Toggles the setting and reads it back, so the sprite and the global AudioListener volume (0
	/// or 1) follow the stored value.
	/// </summary>
	private void changeSound()
	{
		Configuration.Instance.changeSound();
		
		bool playing = Configuration.Instance.getSound();
		
		_btn_sound.GetComponent<BtnController>().changeSprite(playing);
		
		if(playing)
		{
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}
	}
	
	/// <summary>
	/// Same toggle pattern as changeSound, but only the object named MusicSource has its volume
	/// changed.
	/// </summary>
	private void changeMusic()
	{
		Configuration.Instance.changeMusic();
		
		bool playing = Configuration.Instance.getMusic();
		
		_btn_music.GetComponent<BtnController>().changeSprite(playing);
		
		if(playing)
		{
			GameObject.Find("MusicSource").audio.volume = 1;
		}else{
			GameObject.Find("MusicSource").audio.volume = 0;
		}
	}
	
	/// <summary>
	/// Only the camera named "GUI Camera" casts rays. Rays reach 10 units and only hit the Layer
	/// mask, and hit names not listed below are ignored.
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
								case "btn_restart":
									_restartPressed = true;
									// Only the ad is started here. The restart or menu action
									// waits for onAdLoseClosed.
									BxLib.BxAds.BxAds.GetInstance().OnLose( true );
									break;
								case "btn_mainmenu":
									_restartPressed = false;
									BxLib.BxAds.BxAds.GetInstance().OnLose( true );
									break;
								case "btn_resume":
									Resume();
									break;
								case "btn_back":
									Application.LoadLevel("SceneMainMenu");
									break;
								// The close button resumes the race when in game; otherwise it
								// returns to the main menu.
								case "btn_cruz":
									if(_inGame)
									{
										GameObject.Find("Game").GetComponent<Game>().setGameState(eGameState.begin);
										Destroy(gameObject);
									}else{
										Application.LoadLevel("SceneMainMenu");
									}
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
								case "btn_music":
									changeMusic();
									break;
								case "btn_sound":
									changeSound();
									break;
								case "btn_gdpr_show":
									ShowGDPR();
									break;
								case "btn_gdpr_no":
									HideGDPR();
									break;
								case "btn_gdpr_revoke":
									RevokeGDPR();
									break;
								case "btn_privacy_policy":
									ShowPrivacyPolicy();
									break;
							}
						}
				}
			}
	}
	
	/// <summary>
	/// Puts the game back in its begin state and removes this overlay. A Game object must exist, so
	/// this is only reached in game.
	/// </summary>
	public void Resume()
	{
		GameObject.Find("Game").GetComponent<Game>().setGameState(eGameState.begin);
		Destroy( gameObject );
	}

	void goMenuNoIngame()
	{
		Application.LoadLevel("SceneMainMenu");
	}
	
	/// <summary>
	/// Escape outside a race closes the consent panel if it is open, or else leaves for the main
	/// menu; in a race it resumes. Touches act only on release.
	/// </summary>
	void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!_inGame) 
			{
				if( !_panel_gdpr_active ) goMenuNoIngame();
				else HideGDPR();
			}
			else Resume();
		}
		
		
		foreach(Touch touch in Input.touches){
			
			Vector3 position = Vector3.zero;
			
			position.x = touch.position.x;
			position.y = touch.position.y;
			

			if(touch.phase == TouchPhase.Ended){
				OnPointerDown(position);
			}
		}
	}

	/// <summary>
	/// The guard skips re-activating the panel when it is already open.
	/// </summary>
	void ShowGDPR()
	{
		if( !_panel_gdpr_active )
		{
			_panel_gdpr_active = true;
			_panel_gdpr.SetActive( _panel_gdpr_active );
		}
	}

	void HideGDPR()
	{
		_panel_gdpr_active = false;
		_panel_gdpr.SetActive( _panel_gdpr_active );
	}

	/// <summary>
	/// Only stores consent as not accepted. The consent button stays visible until the screen is
	/// opened again, when Start hides it.
	/// </summary>
	void RevokeGDPR()
	{
		Debug.Log( "RevokeGDPR()" );
		BxLib.BxAds.BxAds.GetInstance().saveConsentAccepted( false );
	}

	public void ShowPrivacyPolicy()
	{
		// The link comes from an ads-library property, with a built-in fallback when that property
		// is not set.
		Application.OpenURL( BxLib.BxAds.BxAds.GetInstance().GetStringProperty( "url_privacy_policy", "https://publisher.example/RTTN/privacy-policy/" ) );
	}
	
	void OnDestroy()
	{
		BxLib.BxAds.BxAds.GetInstance().RemoveListener( this );
	}

	public void onAdLoadClosed(){}
	
	public void onAdWinClosed(){}
	
	/// <summary>
	/// Finishes the action deferred by the restart or main-menu tap, chosen by _restartPressed.
	/// </summary>
	public void onAdLoseClosed()
	{
		if( _restartPressed ) BtnRestart();
		else mainMenu();
	}
	
	public void onAdExitClosed(){}
	
	public void onAdRewardedClosed( bool result ){}
}
