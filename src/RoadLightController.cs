/*
 * Recycles a road light: once the player car passes it, it jumps _desplazamiento ahead in z.
 */
using UnityEngine;

public class RoadLightController : MonoBehaviour {
    
    [SerializeField] private float _desplazamiento;
    private Game _game;

    // Use this for initialization
    void Start () {
        _game = GameObject.Find("Game").GetComponent<Game>();
    }
	
	// Update is called once per frame
	void Update () {
        if (this.transform.position.z < _game.getPlayerCar().transform.position.z)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + _desplazamiento);
        }
    }
}
