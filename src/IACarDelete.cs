/*
 * Trigger zone that deactivates active AI cars entering it and destroys any "Transversal Car";
 * Update pins its own rotation to identity.
 */
using UnityEngine;

[RequireComponent (typeof (Collider))]
public class IACarDelete : MonoBehaviour {
	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.Euler(0, 0, 0);
	}
    void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "IACar" && other.gameObject.GetComponent<IACarController>().getIsActive())
		{
			other.gameObject.GetComponent<IACarController>().setIsActive(false);
		}
        if(other.gameObject.name == "Transversal Car")
        {
            Destroy(other.gameObject);
        }
	}
}
