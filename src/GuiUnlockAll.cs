using UnityEngine;
using BxLib.BxAds;
using Market;


public class GuiUnlockAll : MonoBehaviour {

	//------Atributos----------------------
	[SerializeField] private LayerMask Layer;
	[SerializeField] private GameObject Controls;
	private bool _show;
	
	//------Atributos----------------------
	
	
	// Use this for initialization
	void Start () {
		_show = Configuration.Instance.getShowUnlockGui();
		Controls.SetActive(false);
		if(_show){
			BxAds.GetInstance().Prompt("Unlock All", "Would you like to unlock all items?", clickUnlockAll );	
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void clickUnlockAll( bool pValue ){
		if(pValue){
			Store.Instance.BuyUnlockAll(buyUnlockAllSuccess);	
		}
	}
	
	private void buyUnlockAllSuccess( ITransaction transaction ){
		Debug.Log("UnlockAll success");
		GameObject selectScene = GameObject.Find("GuiCarSelection");
		if(selectScene != null){
			selectScene.GetComponent<GuiCarSelection>().showCarInfo();
		}
		Destroy(gameObject);
	}
	
	private void noBuy(){
		Destroy(gameObject);
	}

	private void OnPointerDown(Vector3 position) { // called when the mouse is released or the finger is taken off the screen
		foreach (Camera cam in Camera.allCameras){
			if (cam.name != "GUI Camera") continue;
			
			Ray ray = cam.ScreenPointToRay(position);
			RaycastHit hit = new RaycastHit();

			if(Physics.Raycast(ray, out hit, 10f, Layer)){        
				GameObject GO = hit.transform.gameObject;
				switch(GO.name){
					case "btn_unlock_no":
					noBuy();
					break;
					
					case "btn_unlock_yes":
					Debug.Log(" unlock");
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
