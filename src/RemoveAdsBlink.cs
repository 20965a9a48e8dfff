/*
 * Makes a sprite blink by fading its material alpha down and up at one unit per second, reversing
 * direction past 0 or 1.
 */
using UnityEngine;

public class RemoveAdsBlink : MonoBehaviour {
	[SerializeField] SpriteRenderer _sprite;
	bool _fadingOut;

	// Use this for initialization
	void Start () {
		_fadingOut = true;
	}

	// Update is called once per frame
	void Update () {
		Color lColor = _sprite.material.color;
		if (_fadingOut)
		{
			lColor.a -= Time.deltaTime;
			_sprite.material.color = lColor;
			
			// Alpha can overshoot slightly below 0 or above 1 for one frame before the direction
			// flips.
			if (lColor.a < 0)
			{
				_fadingOut = false;
			}
		} else 
		{
			lColor.a += Time.deltaTime;
			_sprite.material.color = lColor;
			
			if (lColor.a > 1)
			{
				_fadingOut = true;
			}
		}
	}
}
