/*
 * Drives a roadside cow that spawns at a random side, angled across the road, and walks slowly
 * while within 800 units ahead of the player. It is destroyed once 80 units behind. A player hit
 * sends it spinning to the camera, where it breaks the windscreen through Game; an AI-car hit tips
 * it over.
 */
using UnityEngine;

public class CowController : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    /// <summary>
    /// True when the cow started at x = -8 rather than x = 28.
    /// </summary>
    bool _AIzq;
    bool transversaldetect;
    /// <summary>
    /// Set by a player-car hit and never cleared; switches Update to flying at the camera.
    /// </summary>
    bool CollisionOn;
    /// <summary>
    /// Set by an AI-car hit; makes the cow tip over sideways.
    /// </summary>
    bool CollisionOn2;
    CameraController _camara;
    float TimerDestroy;
    Game _game;
    /// <summary>
    /// Guards against breaking the glass twice.
    /// </summary>
    bool YaRoto;

    // Use this for initialization
    void Start()
    {
        _game = GameObject.Find("Game").GetComponent<Game>();
        _camara = GameObject.Find("Main Camera").GetComponent<CameraController>();
        // Random.Range with ints excludes the maximum, so this is 1 or 2 with even odds.
        if (Random.Range(1, 3) == 1)
        {
            this.transform.position = new Vector3(28, 0, this.transform.position.z);
            _AIzq = false;
            int Variacion = Random.Range(215, 270);
            this.transform.eulerAngles = new Vector3(0, Variacion, 0);
        }
        else
        {
            this.transform.position = new Vector3(-8, 0, this.transform.position.z);
            _AIzq = true;
            int Variacion = Random.Range(90, 135);
            this.transform.eulerAngles = new Vector3(0, Variacion, 0);
        }
    }

    // Update is called once per frame



    void Update()
    {
        // Removed once it is 80 or more units behind the player car.
        if (this.transform.position.z - _game.getPlayerCar().transform.position.z <= -80)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position.z - _game.getPlayerCar().transform.position.z <= 800)
        {
            if (CollisionOn)
            {
                this.transform.Rotate(new Vector3(2.5f, 5, 0));
                this.transform.position = Vector3.MoveTowards(this.transform.position, _camara.transform.position, Time.deltaTime * 30);
                // MoveTowards lands exactly on the target once within one step, so this equality
                // does become true.
                if (this.transform.position == _camara.transform.position && !YaRoto)
                {
                    _game.setCrashGlass(true);
                    YaRoto = true;
                    Destroy(this.gameObject);
                }
            }
            else
            {
                // Sinks 0.05 per frame until grounded, and in either case walks forward along its
                // own facing at 2 units per second.
                if (this.transform.position.y > 0)
                {
                    this.transform.position = this.transform.position + Vector3.down * 0.05f;
                    if (_AIzq)
                    {
                        this.transform.Translate(Vector3.forward * Time.deltaTime * 2);
                    }
                    else
                    {
                        this.transform.Translate(Vector3.forward * Time.deltaTime * 2);
                    }
                }
                else
                {
                    this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                    if (_AIzq)
                    {
                        this.transform.Translate(Vector3.forward * Time.deltaTime * 2);
                    }
                    else
                    {
                        this.transform.Translate(Vector3.forward * Time.deltaTime * 2);
                    }
                }
                if (CollisionOn2 && !CollisionOn)
                {
                    // Rolls about 1 degree per frame around z until past 90, leaving the cow on
                    // its side.
                    if (this.transform.rotation.eulerAngles.z <= 90)
                    {
                        this.transform.Rotate(new Vector3(0, 0.1f, 1));
                    }

                }
            }
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PlayerCar")
        {
            _animator.SetTrigger("Cow Trigger");
            CollisionOn = true;
        }
        if (col.gameObject.tag == "IACar")
        {
            Debug.Log("IACARCHOCO");
            _animator.SetTrigger("Cow Trigger");
            CollisionOn2 = true;
        }
    }
    public bool AIzqCow()
    {
        return _AIzq;
    }
}
