using UnityEngine;

public class GuiTimeSelection : MonoBehaviour {

	[SerializeField] private LayerMask Layer;
    
	void Start() {
        gameObject.transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(),
		                                              Configuration.Instance.getScaleYFactor(),
		                                              1);
	}
	
	// Update is called once per frame
	void Update() {
        leerTouch();
    }
    
    private void OnPointerDown(Vector3 position) { // called when the mouse is released or the finger is taken off the screen
        foreach (Camera cam in Camera.allCameras){
			if (cam.name != "GUI Camera") continue;
			
			Ray ray = cam.ScreenPointToRay(position);
			RaycastHit hit = new RaycastHit();

			if(Physics.Raycast(ray, out hit, 10f, Layer)){        
				GameObject GO = hit.transform.gameObject;
				switch(GO.name){
	
					case "btn_day":
                        Configuration.Instance.setNightMode(false);
                        if (Configuration.Instance.getInputSelectionShowed())
                            Application.LoadLevel("SceneInGame");
                        else
                            Application.LoadLevel("SceneInputSelection");
					break;
					
					case "btn_night":
                        Configuration.Instance.setNightMode(true);
                        if (Configuration.Instance.getInputSelectionShowed())
                            Application.LoadLevel("SceneInGameNight");
                        else
                            Application.LoadLevel("SceneInputSelection");
                    break;
                    
                    case "btn_back":
                        Application.LoadLevel("SceneModeSelection");
                    break;
 
				}
			}
		}
	}
	
	private void leerTouch(){
		
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("SceneModeSelection");
	
		foreach (Touch touch in Input.touches){ // checks for all touches on the screen
			Vector3 pos = Vector3.zero;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			if (touch.phase == TouchPhase.Ended) // if we have a finger up event then we handle it like a mouse click release event
				OnPointerDown(pos);
		}
	}
}
