/*
 * Stores the health fraction in the bar material's "_Width" float; setting it clamps the value to
 * 0..1.
 */
using UnityEngine;

public class LevelBarHealth : MonoBehaviour
{
[SerializeField] private Material _healthBar;
	void Start() {
	}
	
	public float health {
		get {
			return _healthBar.GetFloat("_Width");
		}
		set {
			value=Mathf.Clamp01(value);
			_healthBar.SetFloat("_Width",value);
		}
	}
	
	
	void Update() {
	
	}
}
