using UnityEngine;

public class IACarSpawner : MonoBehaviour {
    [SerializeField]
    private LayerMask m_mask;

    public  IACarSpawnerOptions RaceModeOptions;
    public  IACarSpawnerOptions TimeModeOptions;
    private IACarSpawnerOptions _modeOptions;

    private float _anchoCarril;
    private float _desplazamientoCarril;
    private bool _modoDebug = false;

    private Game     _game;
    private eGameMode _gameMode;

    //*****************************************************
    //Metodos del ciclo de vida del monobehaviour
    //*****************************************************
    //Aca inicializamos variables

    [System.Serializable]
    public class IACarSpawnerOptions {
        public int CantidadAutos = 0;
        public int LargoRoad     = 0;
    }

    void Awake()
    {

    }

    // Use this for initialization
    void Start () {
        _game = GameObject.Find("Game").GetComponent <Game> ();
        _gameMode = Configuration.Instance.getGameMode();
        if(_gameMode == eGameMode.Race) {
            _modeOptions = RaceModeOptions;
        } else {
            _modeOptions = TimeModeOptions;
        }
        _modoDebug = _game.GetModoDebug();
        _anchoCarril = _game.AnchoRoad / _game.CantidadCarriles;
        _desplazamientoCarril = (_game.AnchoRoad / _game.CantidadCarriles) / 2f;
    }

    // Update is called once per frame
    void Update () {
    }

    // Evento de colisión con el player
    void OnTriggerEnter(Collider other) {
        if(!_modoDebug && (other.gameObject.tag == "PlayerCar")) {
            if(other.rigidbody.velocity.magnitude < 35.0f) {
                // spawn new cars behind
                this.SpawnBackIACars();
                // move the spawner forwards 20 mts
                this.transform.position = this.transform.position + new Vector3(0, 0, 20);
            } else {
                this.SpawnIACars();
                this.transform.position = this.transform.position + new Vector3(0, 0, _modeOptions.LargoRoad);
            }
        }
    }

    void SpawnIACars()
    {
        if (_game == null) {
            _game = GameObject.Find("Game").GetComponent <Game> ();
        }

        int   carrilAleatorio      = 0;
        float cantidadAutos;
        GameObject cocheIA = null;

        if(_gameMode == eGameMode.Race) {
            cantidadAutos = _modeOptions.CantidadAutos;
        } else {
            // Las cantidad de autos depende de la distancia
            cantidadAutos = Mathf.Floor(_modeOptions.CantidadAutos + (this.transform.position.z * 0.0002f));
        }

        for(int i=0; i<cantidadAutos; i++) {

            carrilAleatorio = ( Random.Range(0, _game.CantidadCarriles) +1 );

            // Calculo de posición
            float diferencialZ = _anchoCarril * (carrilAleatorio -1);
            float posX = _desplazamientoCarril + diferencialZ;

            // Calculo de profundidad
            float posZ = ( _modeOptions.LargoRoad / cantidadAutos ) * i;

            Vector3 posicion =  new Vector3 (posX,0.2f, 120 + this.transform.position.z + posZ);

            // Obtengo el coche
            cocheIA = _game.getIACar();

            if(cocheIA != null ) {
                float cocheSizeZ = ((BoxCollider)cocheIA.collider).size.z + 100.0f;

                //RAY CASTEO A LA PROXIMA POSICION DEL COCHE Y SI ESTA OCUPADO NO SPAWNEAMOS, SINO COLOCAMOS EL COCHE
                Vector3 auxPos = new Vector3(posicion.x, 0.5f, posicion.z - (cocheSizeZ * .5f));
                RaycastHit[] hits = UnityEngine.Physics.RaycastAll(auxPos, Vector3.forward, cocheSizeZ, m_mask.value);

                //Si no hay ningun coche detectado, paso
                if (hits != null && hits.Length == 0){

                    cocheIA.transform.position = posicion;

                    IACarController  IAController = cocheIA.GetComponent<IACarController>();
                    IAController.setIsActive(true);
                    IAController.setNumeroCarril(carrilAleatorio);
                    IAController.setVelocity();

                    if(i == 1 || i == 5) {
                        IAController.setCambioCarrilAutomatico();
                    }

                }
            }
        }
    }

    void SpawnBackIACars()
    {
        if (_game == null) {
            _game = GameObject.Find("Game").GetComponent <Game> ();
        }

        int   carrilAleatorio      = 0;
        int   cantidadAutos        = 1;
        GameObject cocheIA = null;

        for(int i=0; i<cantidadAutos; i++) {

            carrilAleatorio = ( Random.Range(0, _game.CantidadCarriles) +1 );

            // Calculo de posición
            float diferencialZ = _anchoCarril * (carrilAleatorio -1);
            float posX = _desplazamientoCarril + diferencialZ;

            // Calculo de profundidad
            float posZ = _game.getPlayerCar().transform.position.z - 15;

            Vector3 posicion =  new Vector3 (posX, 0.2f, posZ);

            // Obtengo el coche
            cocheIA = _game.getIACar();

            if(cocheIA != null ) {
                float cocheSizeZ = ((BoxCollider)cocheIA.collider).size.z;

                //RAY CASTEO A LA PROXIMA POSICION DEL COCHE Y SI ESTA OCUPADO NO SPAWNEAMOS, SINO COLOCAMOS EL COCHE
                Vector3 auxPos = new Vector3(posicion.x, 0.5f, posicion.z - (cocheSizeZ * .5f));
                RaycastHit[] hits = UnityEngine.Physics.RaycastAll(auxPos, Vector3.forward, cocheSizeZ, m_mask.value);

                //Si no hay ningun coche detectado, paso
                if (hits != null && hits.Length == 0){

                    cocheIA.transform.position = posicion;

                    IACarController  IAController = cocheIA.GetComponent<IACarController>();
                    IAController.setIsActive(true);
                    IAController.setNumeroCarril(carrilAleatorio);
                    IAController.setVelocity();

                }
            }
        }
    }


}
