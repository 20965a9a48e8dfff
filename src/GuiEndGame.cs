using UnityEngine;

public class GuiEndGame : MonoBehaviour , BxLib.BxAds.IBXListener
{
    [SerializeField]
    private LayerMask Layer;
    [SerializeField]
    private GameObject _btn_removeads;
    [SerializeField]
    private GameObject _Botonera;
    [SerializeField]
    private GameObject _Labels;
    [SerializeField]
    private GameObject _btn_adsReward;
    [SerializeField]
    private GameObject _Popup_Reward;
    [SerializeField]
    private TextMesh Text_Popup_Reward;
	Game _game;
	bool touched;
	
	// Use this for initialization
	void Start ()
    {
        transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);
		touched = false;

		Market.Ticket rem = Market.Store.Instance.FindTicket("removeads");
        _btn_removeads.SetActive(!rem.IsBought());

		_game = GameObject.Find("Game").GetComponent<Game>();
	
		_Botonera.SetActive(false);
        _game.SavePlayerGameInfo(); 

        BxLib.BxAds.BxAds.GetInstance().AddListener(this);

        if (_game.GameMode == eGameMode.Race)
        {
            if (_game.getPlayerWinRace())
            {
                BxLib.BxAds.BxAds.GetInstance().OnWin();
            }
            else
            {
                BxLib.BxAds.BxAds.GetInstance().OnLose(false);
            }
        }
        else
        {
            BxLib.BxAds.BxAds.GetInstance().OnLose(false);
        }

        if (BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow()) {
            _btn_adsReward.SetActive(true);
        }
        else {
            _btn_adsReward.SetActive(false);
        }
        
        _CoinsRewards = _game.getEarnedCoins();
	}
	
	// Update is called once per frame
	void Update ()
    {
		leerTouch();
	}

    private void ActivarBotones()
    {
        _Botonera.SetActive(true);
    }

    #region Botones GUI
    private void buySuccess(Market.ITransaction transaction)
	{
		Debug.Log("remove ads success");
		_btn_removeads.SetActive(false);
	}
	
	private void BtnRestart(bool b)
	{
        _game.init();
	}
    #endregion

    #region Procesamiento de los toques
    /// <summary>
    /// Evento de cuando se detecto que el jugador tocho la pantalla.
    /// </summary>
    /// <param name="position">Posicion del toque.</param>
    private void OnPointerDown(Vector3 position)
    {
        touched = false;
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "GUI Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit hit = new RaycastHit();
                bool hitten = Physics.Raycast(ray, out hit, 20, Layer);

                if (hitten)
                {
                    GameObject hittenGo = hit.transform.gameObject;
                    switch (hittenGo.name)
                    {
                        case "btn_restart":
                            _game.init();
                            break;
                        case "btn_mainmenu":
                            _game.setMusic(false);
                            Application.LoadLevel("SceneCarSelection");
                            break;
                        case "btn_removeads":
							Market.Store.Instance.buyRemoveAds(new Market.TransactionHandler(buySuccess));
                            break;
                        case "btn_doublecoins":
                            CoinsRewards();
                            break;
                        case "popup_reward":
                            ShowContent();
                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Procesa la pulsación de la pantalla.
    /// </summary>
    private void leerTouch()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (_Popup_Reward.activeSelf)
            {
                ShowContent();
            }
            else
            {
                _game.setMusic(false);
                Application.LoadLevel("SceneCarSelection");
            }
        }

#if UNITY_ANDROID
        foreach (Touch touch in Input.touches)
        {
            Vector3 touchPos = Vector3.zero;
            touchPos.x = touch.position.x;
            touchPos.y = touch.position.y;
            if (touch.phase == TouchPhase.Began)
            {
                touched = true;
            }
            if (touch.phase == TouchPhase.Ended && touched)
            {
                OnPointerDown(touchPos);
            }
        }
#endif
    }

    void OnDestroy()
    {
        BxLib.BxAds.BxAds.GetInstance().RemoveListener(this);
    }

    private void CoinsRewards()
    {
        Debug.Log("CoinsRewards()");
        HideContent();
        BxLib.BxAds.BxAds.GetInstance().ShowRewardedAd();
    }

    private int _CoinsRewards;

    private void ShowReward()
    {
        _Labels.GetComponent<LabelsGuiEndGame>().doubleCoins();
        Text_Popup_Reward.text = _CoinsRewards.ToString();
        _Popup_Reward.SetActive(true);

    }

    private void HideContent()
    {
        Debug.Log("HideContent()");
        _Botonera.SetActive(false);
        _Labels.SetActive(false);
        _Popup_Reward.SetActive(false);
        _btn_adsReward.SetActive(false);
    }

    private void ShowContent()
    {
        Debug.Log("ShowContent()");
        _Botonera.SetActive(true);
        _Labels.SetActive(true);
        _Popup_Reward.SetActive(false);
    }
    
    #region Listener
    public void onAdLoadClosed()
    {
    }

    public void onAdWinClosed()
    {
        ActivarBotones();
    }

    public void onAdLoseClosed()
    {
        ActivarBotones();
    }

    public void onAdExitClosed()
    {
    }

    public void onAdRewardedClosed(bool result)
    {
        if (result)
        {
            Market.Store.Instance.Give(Market.Store.Instance.FindCoin(), _CoinsRewards);
            ShowReward();
        }
        else
        {
            ShowContent();
        }
    }
    #endregion

}
