/*
 * Each frame pins this shadow under its parent car at height 0.05, copying only the parent's yaw
 * so it lies flat.
 */
using UnityEngine;

public class CarShadowController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.position = new Vector3(this.transform.parent.position.x, 0.05f, this.transform.parent.position.z);
        this.transform.rotation = Quaternion.Euler(0.0f, this.transform.parent.rotation.eulerAngles.y, 0.0f);
	}
}
