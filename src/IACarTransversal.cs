/*
 * Drives a car that crosses the road sideways, shuttling along world X between -40 and 60 and
 * turning around at each end. Each frame, Update asks detectForwardCars whether a car is ahead,
 * and slows down if so; _forward, flipped at each turn, picks the world direction of that ray. The
 * first collision with the player or another IACar sets choco, which stops the scripted motion for
 * good and hands the car to physics through a Rigidbody.
 */
using UnityEngine;

public class IACarTransversal : MonoBehaviour {

    private bool _colision;
    private bool _blinkTurnLigths = false;
    private float _hornTimer = 0;
    private float _ligthsTimer = 0;
    private bool choco = false;
    private bool _forward;

    //*****************************************************
    //Metodos del ciclo de vida del monobehaviour
    //*****************************************************
    //Aca inicializamos variables
    void Start() {
        // A false value aims the first ray along world -X.
        _forward = false;
    }

    //UN FRAME
    void Update(){

        // Me muevo al costado y doy la vuelta
        if(this.detectForwardCars()) {
            // Ralentizo
            this.transform.Translate(Vector3.back * 10 * Time.deltaTime);
        }

        if(!choco) {

            if(this.transform.position.x < -40) {
                // The next if then fails, so its else still moves the car forward in this same
                // frame.
                _forward = true;
                this.transform.Rotate(0, 180, 0);
                this.transform.localPosition = this.transform.localPosition - new Vector3(-5, 0, 4.5f);
            }

            if(this.transform.position.x > 60) {
                _forward = false;
                this.transform.Rotate(0, 180, 0);
                this.transform.localPosition = this.transform.localPosition + new Vector3(-5, 0, 4.5f);
            } else {
                this.transform.Translate(Vector3.forward * 15 * Time.deltaTime);
            }
        }

    }

    //*****************************************************
    //Eventos
    //*****************************************************
    /// <summary>
    /// Raises the collision enter event.
    /// Player y NPC chocan contra NPC
    /// </summary>
    /// <param name="col">Col.</param>
    void OnCollisionEnter (Collision col) {
        if(!choco){
            if (col.gameObject.tag == "PlayerCar") {
                choco = true;
                if(this.gameObject.rigidbody == null) {
                    this.gameObject.AddComponent<Rigidbody>();
                    this.gameObject.rigidbody.mass =50;
                }
                // Launches up and forward in world space at twice the player's Z speed, e.g. a
                // player Z velocity of 20 gives (0, 40, 40).
                this.gameObject.rigidbody.velocity = (Vector3.up + Vector3.forward) * col.gameObject.rigidbody.velocity.z * 2;
            } else if(col.gameObject.tag == "IACar") {
                // Another AI car only switches this one to physics, with no launch.
                choco = true;
                if(this.gameObject.rigidbody == null) {
                    this.gameObject.AddComponent<Rigidbody>();
                    this.gameObject.rigidbody.mass =50;
                }
            }
        }
    }

    /// <summary>
    /// Detecta si hay un coche delante del mío
    /// </summary>
    private bool detectForwardCars () {

        BoxCollider boxCollider = this.gameObject.collider as BoxCollider;
        UnityEngine.Vector3 forwardAux;
        UnityEngine.Vector3 positionAux = this.gameObject.transform.position;
        bool  choqueOCerca  = false;
        float distRayCast;

        if(_forward) {
            forwardAux = Vector3.right;
            distRayCast = 18.0f;
        }else {
            forwardAux = Vector3.left;
            distRayCast = 18.0f;
        }

        positionAux.y = 0.5f;

        //Aca vamos viendo los casos que pueden surgir
        RaycastHit[] hits;
        // Ray length is the collider's Z size plus 18, cast at height 0.5 along world X because
        // the car travels sideways.
        hits = UnityEngine.Physics.RaycastAll (positionAux, forwardAux, boxCollider.size.z + distRayCast);

        foreach (RaycastHit hit in hits) {
            // Hits on this car's own collider are skipped; any other IACar or PlayerCar within
            // range counts as blocked.
            if (hit.collider.gameObject != this.gameObject ) {
                if(hit.collider.gameObject.tag == "IACar") {
                    choqueOCerca = true;
                }
                else if (hit.collider.gameObject.tag == "PlayerCar"){
                    choqueOCerca = true;
                }
            }
        }

        return choqueOCerca;
    }


}
