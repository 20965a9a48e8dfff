/*
 * Holds prefab references assigned in the Inspector: road variants per terrain type, player and AI
 * cars, effects and a cow. It serves them through getters, and the object survives scene loads
 * once Start has run. IACarsPool finds it by the "PrefabsList" tag, getRandomRoad picks a random
 * variant for a road type, and getPlayerCar looks a car up by its type.
 */
using UnityEngine;
public class PrefabsList : MonoBehaviour {
	/// <summary>
	/// Each road array holds interchangeable variants for one eRoadType case in getRandomRoad, and
	/// any array that can be requested needs at least one entry.
	/// </summary>
	[SerializeField]
	private GameObject[] RoadsFieldSem;
	[SerializeField]
	private GameObject[] RoadsFieldSem2;
	[SerializeField]
	private GameObject[] RoadsFieldSem3;
	[SerializeField]
	private GameObject[] RoadsFieldSem4;
	[SerializeField]
	private GameObject[] RoadsDesert;
	[SerializeField]
	private GameObject[] RoadsDesert2;
	[SerializeField]
	private GameObject[] RoadsDesert3;
	[SerializeField]
	private GameObject[] RoadsForest;
	[SerializeField]
	private GameObject[] RoadsField;
	[SerializeField]
	private GameObject[] RoadsFieldEnd;
	[SerializeField]
	private GameObject[] RoadsConstruction;
	[SerializeField]
	private GameObject[] RoadsBridge;
	[SerializeField]
	private GameObject[] RoadsBridgeEnd;
	[SerializeField]
	private GameObject[] RoadsBridgeDesert;
	[SerializeField]
	private GameObject[] RoadsBridgeDesertEnd;
	[SerializeField]
	private GameObject[] RoadsCity;
	[SerializeField]
	private GameObject[] RoadsPort;
	/// <summary>
	/// Every entry needs a CarController, since getPlayerCar queries each one.
	/// </summary>
	[SerializeField]
	private GameObject[] PlayerCars;
	/// <summary>
	/// Instantiated in order, and cycled, by the IACarsPool constructor.
	/// </summary>
	[SerializeField]
	private GameObject[] IACars;
	/// <summary>
	/// Single prefabs, returned unchanged by their getters.
	/// </summary>
	[SerializeField]
	private GameObject SkidMark;
	[SerializeField]
	private GameObject Spark;
	[SerializeField]
	private GameObject CarFlames;
	[SerializeField]
	private GameObject CarNitroFlames;
	[SerializeField]
	private GameObject Rain;
	[SerializeField]
	private GameObject _CowHD;
	// Use this for initialization
	void Start ()
	{
        // Keeps this object and its prefab references alive when a new scene loads.
        DontDestroyOnLoad(gameObject);
	}
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Returns the serialized array itself, so changing its elements changes this list.
    /// </summary>
    public GameObject[] getIACarsList(){
        return IACars;
    }

	/// <summary>
	/// Integer UnityEngine.Random.Range excludes its upper bound, so a three-variant array yields
	/// 0, 1 or 2 with equal chance. An empty array gives index 0 and the lookup throws. A road type
	/// without a case returns null. The local named Random hides the class, so the class is written
	/// with its full name.
	/// </summary>
	public GameObject getRandomRoad(eRoadType pType)
	{
		int Random;
		GameObject Retorno = null;
		switch(pType)
		{
			case eRoadType.RoadFieldSem:
			{
				Random = UnityEngine.Random.Range(0 , RoadsFieldSem.Length);
				Retorno = RoadsFieldSem[Random];
				break;
			}
            case eRoadType.RoadFieldSem2:
            {
                Random = UnityEngine.Random.Range(0 , RoadsFieldSem2.Length);
                Retorno = RoadsFieldSem2[Random];
                break;
            }
            case eRoadType.RoadFieldSem3:
            {
                Random = UnityEngine.Random.Range(0 , RoadsFieldSem3.Length);
                Retorno = RoadsFieldSem3[Random];
                break;
            }
            case eRoadType.RoadFieldSem4:
            {
                Random = UnityEngine.Random.Range(0 , RoadsFieldSem4.Length);
                Retorno = RoadsFieldSem4[Random];
                break;
            }
			case eRoadType.RoadDesert:
			{
				Random = UnityEngine.Random.Range(0 , RoadsDesert.Length);
				Retorno = RoadsDesert[Random];
				break;
			}
            case eRoadType.RoadDesert2:
            {
                Random = UnityEngine.Random.Range(0 , RoadsDesert2.Length);
                Retorno = RoadsDesert2[Random];
                break;
            }
            case eRoadType.RoadDesert3:
            {
                Random = UnityEngine.Random.Range(0 , RoadsDesert3.Length);
                Retorno = RoadsDesert3[Random];
                break;
            }
			case eRoadType.RoadForest:
			{
				Random = UnityEngine.Random.Range(0 , RoadsForest.Length);
				Retorno = RoadsForest[Random];
				break;
			}
			case eRoadType.RoadField:
			{
				Random = UnityEngine.Random.Range(0 , RoadsField.Length);
				Retorno = RoadsField[Random];
				break;
			}
			case eRoadType.RoadFieldEnd:
			{
				Random = UnityEngine.Random.Range(0 , RoadsFieldEnd.Length);
				Retorno = RoadsFieldEnd[Random];
				break;
			}
			case eRoadType.RoadConstruction:
			{
				Random = UnityEngine.Random.Range(0 , RoadsConstruction.Length);
				Retorno = RoadsConstruction[Random];
				break;
			}
			case eRoadType.RoadCity:
			{
				Random = UnityEngine.Random.Range(0 , RoadsCity.Length);
				Retorno = RoadsCity[Random];
				break;
			}
            case eRoadType.RoadBridge:
            {
                Random = UnityEngine.Random.Range(0 , RoadsBridge.Length);
                Retorno = RoadsBridge[Random];
                break;
            }
            case eRoadType.RoadBridgeEnd:
            {
                Random = UnityEngine.Random.Range(0 , RoadsBridgeEnd.Length);
                Retorno = RoadsBridgeEnd[Random];
                break;
            }
            case eRoadType.RoadBridgeDesert:
            {
                Random = UnityEngine.Random.Range(0 , RoadsBridgeDesert.Length);
                Retorno = RoadsBridgeDesert[Random];
                break;
            }
            case eRoadType.RoadBridgeDesertEnd:
            {
                Random = UnityEngine.Random.Range(0 , RoadsBridgeDesertEnd.Length);
                Retorno = RoadsBridgeDesertEnd[Random];
                break;
            }
			case eRoadType.RoadPort:
			{
				Random = UnityEngine.Random.Range(0 , RoadsPort.Length);
				Retorno = RoadsPort[Random];
				break;
			}
		}
		return Retorno;
	}
	
	/// <summary>
	/// Scans every car without stopping, so when several share a type the last one wins; returns
	/// null when none matches.
	/// </summary>
	public GameObject getPlayerCar(ePlayerCarType pType)
	{
		GameObject Retorno = null;
		foreach(GameObject car in PlayerCars)
		{
			if(car.GetComponent<CarController>().getCarType() == pType)
			{
				Retorno = car;			
			}
		}
		return Retorno;
	}
	
	public GameObject getRain()
	{
        return Rain;
	}

    public GameObject getCow()
    {
        return _CowHD;
    }

	public GameObject getSkidMark(){
		return SkidMark;
	}
	
	public GameObject getSpark(){
		return Spark;
	}
	
	public GameObject getCarFlames(){
		return CarFlames;
	}
	public GameObject getCarNitroFlames(){
		return CarNitroFlames;
	}
}
