using UnityEngine;

public class GuiCarSelection : MonoBehaviour
{

    enum eBuyType { Car, Engine, Handling, Brake }
    eBuyType _buyType;

    /// <summary>
    /// The layer of the buttons, to check
    /// who did the user clicked. GUI Camera.
    /// </summary>
    [SerializeField]
    private LayerMask Layer;


    [SerializeField]
    private GameObject btn_play;

    [SerializeField]
    private GameObject Ob_buy;
    [SerializeField]
    private GameObject btn_buy;
    [SerializeField]
    private GameObject btn_engine;
    [SerializeField]
    private GameObject btn_handling;
    [SerializeField]
    private GameObject btn_brake; 

    [SerializeField]
    private GameObject GuiConfirmPrefab;
    [SerializeField]
    private TextMesh LabelMoney;
    [SerializeField]
    private TextMesh LabelCarPrice;
    [SerializeField]
    private TextMesh LabelUpgradeEnginePrice;
    [SerializeField]
    private TextMesh LabelUpgradeBrakePrice;
    [SerializeField]
    private TextMesh LabelUpgradeHandlingPrice;
    [SerializeField]
    private LevelBar _levelSpeed;
    [SerializeField]
    private LevelBar _levelHandling;
    [SerializeField]
    private LevelBar _levelBrake;

    [SerializeField]
    Transform _base;

    private ePlayerCarType _selectedCarType;
    private GameObject _selectedCar;
    private GameObject _guiConfirm;
    private float _lastX;

    private bool rotateAreaTouched = false;

	ePlayerCarType[] _orderCarType = new ePlayerCarType[14];

	int Index;

    /// <summary>
    /// Start trigger.
    /// </summary>
	void Start () {

        transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);
		
		LabelMoney.text = Market.Store.Instance.FindCoin().Stock.ToString("n0");

		_orderCarType [0] = ePlayerCarType.CarFalcon;
		_orderCarType [1] = ePlayerCarType.CarPontiac;
		_orderCarType [2] = ePlayerCarType.CarHummer;
		_orderCarType [3] = ePlayerCarType.CarShelby;
		_orderCarType [4] = ePlayerCarType.CarTruck;
		_orderCarType [5] = ePlayerCarType.CarF100;
		_orderCarType [6] = ePlayerCarType.CarMercedes;
		_orderCarType [7] = ePlayerCarType.CarNascar;
		_orderCarType [8] = ePlayerCarType.CarMcLaren;
		_orderCarType [9] = ePlayerCarType.CarCharger;
		_orderCarType [10] = ePlayerCarType.CarAventador;
		_orderCarType [11] = ePlayerCarType.CarBugatti;
		_orderCarType [12]= ePlayerCarType.CarPorsche;
		_orderCarType [13] = ePlayerCarType.CarF1;

		_selectedCarType = Configuration.Instance.getPlayerCarType();
		Index = Configuration.Instance.getIndexCarSelect();
		_selectedCarType = _orderCarType[Index];
		Debug.Log (Index);

        instantiatePlayerCar();
	}

    /// <summary>
    /// Update trigger.
    /// </summary>
	void Update () {
        _selectedCar.transform.position = new Vector3(0, _selectedCar.transform.position.y, 0);
        leerTouch();

        if(!rotateAreaTouched)
            rotateCar();

        rotateAreaTouched = false;

	}

    /// <summary>
    /// Evento de cuando se detecto que el jugador tocho la pantalla.
    /// </summary>
    /// <param name="position">Posicion del toque.</param>
    private void OnPointerDown(Vector3 position)
    {
        _lastX = position.x;
        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "GUI Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit hit = new RaycastHit();
                bool hitten = Physics.Raycast(ray, out hit, 10, Layer);

                if (hitten)
                {
                    GameObject hittenGo = hit.transform.gameObject;
                    switch (hittenGo.name)
                    {
                        case "btn_right":
                            showNextCar();
                            break;
                        case"btn_left":
                            showPrevCar();
                            break;
                        case"btn_colorright":
                            showNextColor();
                            break;
                        case"btn_colorleft":
                            showPrevColor();
                            break;
                        case "btn_back":
                            Application.LoadLevel("SceneMainMenu");
                            break;
                        case "btn_play":
                            Configuration.Instance.setPlayerCarType(_selectedCarType);
							Configuration.Instance.setIndexCarSelected( Index );
							Application.LoadLevel("SceneModeSelection");
                            break;
                        case"btn_buy":
                            _buyType = eBuyType.Car;
                            _guiConfirm = (GameObject)Instantiate(GuiConfirmPrefab);
                            break;
                        case "btn_buyupgradeEngine":
                            _buyType = eBuyType.Engine;
                            _guiConfirm = (GameObject)Instantiate(GuiConfirmPrefab);
                            break;
                        case "btn_buyupgradeHandling":
                            _buyType = eBuyType.Handling;
                            _guiConfirm = (GameObject)Instantiate(GuiConfirmPrefab);
                            break;
                        case "btn_buyupgradeBrake":
                            _buyType = eBuyType.Brake;
                            _guiConfirm = (GameObject)Instantiate(GuiConfirmPrefab);
                            break;
                        case"btn_confirm_yes":
                            switch (_buyType)
                            {
                            case eBuyType.Car:
                                buyCar();
                                break;
                            case eBuyType.Engine:
                                buyUpgrade(eUpgradeType.Engine);
                                break;
                            case eBuyType.Handling:
                                buyUpgrade(eUpgradeType.Handling);
                                break;
                            case eBuyType.Brake:
                                buyUpgrade(eUpgradeType.Brake);
                                break;
                            }
                            Destroy(_guiConfirm);

                            break;
                        case"btn_confirm_no":
                            Destroy(_guiConfirm);
                            break;
                        case "btn_store":
							Application.LoadLevel("SceneStore");
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Evento de cuando el jugador mantiene el toque.
    /// </summary>
    /// <param name="position">Posicion del toque.</param>
    private void OnPointerHold(Vector3 position)
    {

        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.name == "GUI Camera")
            {
                Ray ray = cam.ScreenPointToRay(position);
                RaycastHit hit = new RaycastHit();
                bool hitten = Physics.Raycast(ray, out hit, 10, Layer);

                if (hitten)
                {
                    GameObject hittenGo = hit.transform.gameObject;
                    switch (hittenGo.name)
                    {
                        case "area_rotation":
                            rotateCar(position.x);
                            rotateAreaTouched = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        _lastX = position.x;
    }

    /// <summary>
    /// Procesa la pulsación de la pantalla.
    /// </summary>
    private void leerTouch()
    {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("SceneMainMenu");

#if UNITY_ANDROID
        foreach (Touch touch in Input.touches)
        {
            Vector3 touchPos = Vector3.zero;
            touchPos.x = touch.position.x;
            touchPos.y = touch.position.y;
            if (touch.phase == TouchPhase.Began)
            {
                _lastX = touchPos.x;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                OnPointerDown(touchPos);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                OnPointerHold(touchPos);
            }
        }
#endif
    }

    /// <summary>
    /// Hace girar el auto.
    /// </summary>
    private void rotateCar()
    {
	    Vector3 rot = _base.rotation.eulerAngles;
	    rot.y += 20f * Time.deltaTime;
	    _selectedCar.transform.rotation = Quaternion.Euler(rot);
	    _base.rotation = Quaternion.Euler(rot);
    }

    /// <summary>
    /// Hace girar el auto en base a la posicion x dada.
    /// </summary>
    /// <param name="pPointX">Posicion x en donde se tocó la pantalla.</param>
    private void rotateCar(float pPointX)
    {
        Vector3 rot = _base.rotation.eulerAngles;
        rot.y += (_lastX - pPointX) * 0.5f;
        _selectedCar.transform.rotation = Quaternion.Euler(rot);
        _base.rotation = Quaternion.Euler(rot);
    }

    /// <summary>
    /// Obtiene la referencia del coche seleccionado y lo instancia en el escenario.
    /// </summary>
    private void instantiatePlayerCar()
    {

        //Destruye el modelo anterior.
        if (_selectedCar != null)
            Destroy(_selectedCar);
        
        //Instancia el prefab del nuevo coche.
        _selectedCar = (GameObject)Instantiate(
            	GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getPlayerCar(_selectedCarType),
            	new Vector3(0, 2, 0),
                Quaternion.identity);

        _selectedCar.transform.rotation = Quaternion.Euler(5, 220, 5);
        GameObject.Find("Base").transform.rotation = Quaternion.Euler(0, 220, 0);
        _selectedCar.rigidbody.velocity = new Vector3(0,-10,0);

        //Quita el AudioListener de Unity para evitar exceso de fuentes.
		Destroy(_selectedCar.GetComponent<AudioListener>());
		showCarInfo(); 
    }

    /// <summary>
    /// Cambia al color siguiente.
    /// </summary>
	private void showNextColor()
	{
		CarController cc = _selectedCar.GetComponent<CarController>();
		
		int newColor = Configuration.Instance.getPlayerCarColor(cc.getCarType())+1;
		
		if(cc.setPlayerColor(newColor))
		{
            Configuration.Instance.setPlayerCarColor(cc.getCarType(), newColor);
		}
	}

	/// <summary>
	/// Cambia al color anterior.
	/// </summary>
	private void showPrevColor()
	{
        CarController cc = _selectedCar.GetComponent<CarController>();

        int newColor = Configuration.Instance.getPlayerCarColor(cc.getCarType()) - 1;

        if (cc.setPlayerColor(newColor))
        {
            Configuration.Instance.setPlayerCarColor(cc.getCarType(), newColor);
        }
	}
	
    /// <summary>
    /// Obtiene el siguiente coche disponible.
    /// </summary>
    private void showNextCar()
    {
		Index ++;

		if (Index == _orderCarType.Length)
			Index = 0;

		_selectedCarType = _orderCarType[Index];

        instantiatePlayerCar();
    }

    /// <summary>
    /// Obtiene el coche anterior disponible.
    /// </summary>
    private void showPrevCar()
    {
		Index--;

		if (Index == -1)
			Index = _orderCarType.Length-1;

		_selectedCarType = _orderCarType [Index];

		instantiatePlayerCar();
    }

    /// <summary>
    /// Muestra la información pertinente del coche seleccionado.
    /// </summary>
    public void showCarInfo()
    {
        CarController carCtrl = _selectedCar.GetComponent<CarController>();
		carCtrl.loadUpgrades();
		_levelSpeed.setLevel(carCtrl.engine.getLevel(),carCtrl.engine.getMaxLevel(),  carCtrl.engine.getNextLevel());
		_levelBrake.setLevel(carCtrl.breakSystem.getLevel(),carCtrl.breakSystem.getMaxLevel(),  carCtrl.breakSystem.getNextLevel());
		_levelHandling.setLevel(carCtrl.handling.getLevel(),carCtrl.handling.getMaxLevel(),  carCtrl.handling.getNextLevel());

		Market.TicketCar car = Market.Store.Instance.FindCarTicket(_selectedCarType);
		bool ownedByTheUser = car.Quantity > 0f;
		btn_play.SetActive(ownedByTheUser);
		Ob_buy.SetActive (!ownedByTheUser);

		
		btn_engine.SetActive(ownedByTheUser);
		btn_handling.SetActive(ownedByTheUser);
		btn_brake.SetActive(ownedByTheUser);

		string carLabel = string.Empty;
		if(!ownedByTheUser) carLabel = car.getPrice.ToString("n0");
		LabelCarPrice.text = carLabel;

		if(car.getPrice <= Market.Store.Instance.FindCoin().Stock)
		{
			btn_buy.SetActive(true);
		}
		else
		{
			btn_buy.SetActive(false);
		}
	   
		showUpgradeLevel(eUpgradeType.Engine);
		showUpgradeLevel(eUpgradeType.Brake);
		showUpgradeLevel(eUpgradeType.Handling);
    }

    /// <summary>
    /// Procesa la información de el upgrade dado.
    /// </summary>
    /// <param name="pType"></param>
    private void showUpgradeLevel(eUpgradeType pType)
    { 
        Market.TicketCarUpgrade theUpgrade = Market.Store.Instance.FindUpgradeTicket(_selectedCarType, pType);
		float myCoins = Market.Store.Instance.FindCoin().Stock;
        string upgradeLabel =  string.Empty;
        if(theUpgrade.upgradeLevel < Common.cMaxUpgrade) upgradeLabel = theUpgrade.actualPrice.ToString("n0");
        
        switch (pType)
        {
            case eUpgradeType.Engine:
                LabelUpgradeEnginePrice.text = upgradeLabel;
                break;
            case eUpgradeType.Brake:
                LabelUpgradeBrakePrice.text = upgradeLabel;
                break;
            case eUpgradeType.Handling:
                LabelUpgradeHandlingPrice.text = upgradeLabel;
                break;
        }

        if(theUpgrade.upgradeLevel >= Common.cMaxUpgrade || theUpgrade.actualPrice > myCoins)
        {
            switch (pType)
            {
                case eUpgradeType.Engine:
                    btn_engine.SetActive(false);
                    break;
                case eUpgradeType.Brake:
                    btn_brake.SetActive(false);
                    break;
                case eUpgradeType.Handling:
                    btn_handling.SetActive(false);
                    break;

            }

              
        }

    }

    /// <summary>
    /// Compra el carro seleccionado.
    /// </summary>
    private void buyCar()
    {
		Market.TicketCar car = Market.Store.Instance.FindCarTicket(_selectedCarType);

        if(car.Quantity == 0f)
        {
			Market.Store.Instance.buyCar(car);
			showCarInfo();
			LabelMoney.text = Market.Store.Instance.FindCoin().Stock.ToString("n0");
        }
    }

    private void buyUpgrade(eUpgradeType pType)
    {
        Market.TicketCarUpgrade theUpgrade = Market.Store.Instance.FindUpgradeTicket(_selectedCarType, pType);
        if(theUpgrade.upgradeLevel < Common.cMaxUpgrade)
        {
			Market.Store.Instance.buyCarUpgrade(theUpgrade);
			showCarInfo();
			LabelMoney.text = Market.Store.Instance.FindCoin().Stock.ToString("n0");
		}

    }
}
