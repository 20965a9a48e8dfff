/*
 * Stores the nitro fraction in the bar material's "_Width" float; assigning a value clamps it to
 * the range 0..1 first.
 */
using UnityEngine;

public class LevelBarNitro : MonoBehaviour
{
		[SerializeField] private Material _NitroBar;
		
		void Start ()
		{
		}
		
		public float nitro {
				
				get {
						return _NitroBar.GetFloat ("_Width");
				}
				set {
						value = Mathf.Clamp01 (value);
						_NitroBar.SetFloat ("_Width", value);
				}
		}
		
		void Update ()
		{
				
		}
}
