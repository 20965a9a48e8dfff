/*
 * Toggles the serialized _btnOn object's active state to match the flag passed to changeSprite.
 */
using UnityEngine;

public class BtnController : MonoBehaviour {


    [SerializeField]
    private GameObject _btnOn;

	void Start () {

	}

	void Update () {

    }

    public void changeSprite(bool pEnabled)
    {
        _btnOn.SetActive(pEnabled);
    }

}
