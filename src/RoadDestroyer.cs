/*
 * Removes a road section once its limit marker is more than 200 units behind the player car.
 */
using UnityEngine;

public class RoadDestroyer : MonoBehaviour {

    [SerializeField]
    private Transform _limit;
    private Game _game;
    
	// Use this for initialization
	void Start()
        
	{
        _game = GameObject.Find("Game").GetComponent<Game>();

    }
	
	// Update is called once per frame
	void Update () {
        // Race mode keeps every section, so the track behind stays in place.
        if (_game.getGameMode() != eGameMode.Race)
        {
            if (_limit.transform.position.z <_game.getPlayerCar().transform.position.z- 200)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
