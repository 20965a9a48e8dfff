/*
 * Scales this object once at start by the configured X and Y factors, keeping Z at 1.
 */
using UnityEngine;

public class BackGroundScale : MonoBehaviour {

	void Start () {
        transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(),Configuration.Instance.getScaleYFactor(),1);

    }

	void Update () {

	}
}
