using UnityEngine;

public class ParticleDestroyer : MonoBehaviour {

    private float timeOut = 1.5f;

    // Use this for initialization
    void Start () {
        Invoke("DestroyNow", timeOut);
    }

    // Update is called once per frame
    void Update () {
    }

    //*****************************************************
    //Metodos del objeto ParticleDestroyer
    //*****************************************************
    // Will be called by the invoke after particle effect the end
    void DestroyNow () {
        Object.Destroy(this.gameObject);
    }


}
