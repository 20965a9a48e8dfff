/*
 * Lets the player choose one of three game modes. The choice is stored in Configuration before
 * loading time selection, and back or Escape returns to car selection. Taps act when the touch
 * ends, using a ray from the GUI camera limited to Layer.
 */
using UnityEngine;

public class GuiModeSelection : MonoBehaviour
{
	[SerializeField] private LayerMask Layer;

	// Use this for initialization
	void Start ()
	{
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		leerTouch();
	}
	
	void OnPointerDown(Vector3 position)
	{
	    foreach (Camera cam in Camera.allCameras) {
		if (cam.name == "GUI Camera")
				{
						// All three mode buttons lead to the same next scene.
						string time_level = "SceneTimeSelection";
						
						Ray ray = cam.ScreenPointToRay(position);
						RaycastHit hitInfo = new RaycastHit();
						bool hit = Physics.Raycast(ray, out hitInfo, 10f, Layer);
						if (hit)
						{
							GameObject pressed = hitInfo.transform.gameObject;
							switch(pressed.name)
							{
								// The mode is stored before the scene load is requested, so the
								// next scene can read it.
								case "btn_oneway":
									Configuration.Instance.setGameMode(eGameMode.OneWay);
									Application.LoadLevel(time_level);
									break;
								case "btn_twoway":
									Configuration.Instance.setGameMode(eGameMode.TwoWay);
									Application.LoadLevel(time_level);
									break;
								case "btn_race":
									Configuration.Instance.setGameMode(eGameMode.Race);
									Application.LoadLevel(time_level);
									break;
								case "btn_back":
									Application.LoadLevel("SceneCarSelection");
									break;
							}
						}
				}
			}
	}
	
	/// <summary>
	/// Escape and the back button both go to car selection.
	/// </summary>
	void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("SceneCarSelection");
		}
		
		
		foreach(Touch touch in Input.touches){
			
			Vector3 position = Vector3.zero;
			
			position.x = touch.position.x;
			position.y = touch.position.y;
			

			if(touch.phase == TouchPhase.Ended){
				OnPointerDown(position);
			}
		}
	}
}
