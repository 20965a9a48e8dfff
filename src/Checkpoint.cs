/*
 * A road gate that enables _cuadros and shows FINISH in race mode, and shows CHECKPOINT otherwise.
 * When the player crosses it, it registers a checkpoint and, outside debug mode, adds time. On
 * exit it moves far ahead.
 */
using UnityEngine;


public class Checkpoint : MonoBehaviour
{
    [SerializeField]private GameObject _cuadros;
    [SerializeField]private TextMesh _texto;

    // Use this for initialization
    void Start()
    {
        if(Configuration.Instance.getGameMode()== eGameMode.Race)
        {
            _cuadros.SetActive(true);
            _texto.text = "FINISH";
        }
        else
        {
            _cuadros.SetActive(false);
            _texto.text = "CHECKPOINT";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerCar")
        {
            Game game = GameObject.Find("Game").GetComponent<Game>();
            game.addcheckPoint();
            // Debug mode only logs the timer instead of adding time.
            if (game.GetModoDebug())
            {
                Debug.Log(game.getTimer());
            }
            else if (other.gameObject.tag == "PlayerCar")
            {
                game.addTime();
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerCar")
        {
            // Jumps 8000 units forward in z so the same gate is met again further down the road.
            this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z + 8000);
        }

    }
}
