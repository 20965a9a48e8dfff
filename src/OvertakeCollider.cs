/*
 * Awards an overtake when an AI car exits the trigger childed to the player's car.
 */
using UnityEngine;

public class OvertakeCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider other)
    {
        if (transform.parent.tag == "PlayerCar" && other.gameObject.tag == "IACar") {


            Game game = GameObject.Find("Game").GetComponent<Game>();

            // No bonus if that AI car has collided, or if the player is at or below the overtake
            // speed threshold.
            if (!other.gameObject.GetComponent<IACarController>().getCollision() && game.getPlayerCar().GetComponent<CarController>().speedometer.KPH > game.getMinVelocityOverTake())
            {
                game.addOvertake();
            }
        }
    }
}
