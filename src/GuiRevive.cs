/*
 * Offers a revive after a crash, paid either with coins or by watching a rewarded video. Start
 * hides whichever option is unavailable, and ends the game at once if neither is. Coins are
 * deducted directly; the video path waits for onAdRewardedClosed before reviving or ending the
 * game. Each outcome removes this overlay.
 */
using UnityEngine;

public class GuiRevive : MonoBehaviour, BxLib.BxAds.IBXListener
{
	[SerializeField] private LayerMask _Layer;
	/// <summary>
	/// Set in Start to the camera named "GUI Camera"; if several share that name, the last one
	/// wins.
	/// </summary>
	Camera _camera;

	[SerializeField] private GameObject _btn_Yes_Video;
	[SerializeField] private GameObject _btn_Yes_Coins;
	[SerializeField] private TextMesh _coins;

	// Use this for initialization
	void Start ()
	{
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);
		
		foreach (Camera cam in Camera.allCameras) 
		{
			if (cam.name == "GUI Camera")
			{
				_camera = cam;
			}
		}

		// Coins fall short only when stock is strictly below the revive cost. For example, a stock
		// exactly equal to the cost still allows a coin revive.
		bool insufficientFunds = Market.Store.Instance.FindCoin().Stock < Common.revive_coins;
		bool isVideoNotAvailable = !BxLib.BxAds.BxAds.GetInstance().IsRewardedAdAvailableToShow();

		_coins.text = Common.revive_coins.ToString( "n0" );

		// With neither option available the player goes straight to the end state. Destroy is
		// deferred, so the listener below still registers and OnDestroy later removes it.
		if( isVideoNotAvailable && insufficientFunds )
		{
			goReviveNo();
		}else if( isVideoNotAvailable )
		{
			_btn_Yes_Video.SetActive( false );
			// Subtracting the button's own x moves it to x = 0, centring the only remaining
			// option.
			_btn_Yes_Coins.transform.localPosition -= Vector3.right * _btn_Yes_Coins.transform.localPosition.x;
		}else if( insufficientFunds )
		{
			_btn_Yes_Coins.SetActive( false );
			_btn_Yes_Video.transform.localPosition -= Vector3.right * _btn_Yes_Video.transform.localPosition.x;
		}

		// AD Delegate
		BxLib.BxAds.BxAds.GetInstance().AddListener( this );
	}

	void OnDestroy()
	{
		BxLib.BxAds.BxAds.GetInstance().RemoveListener( this );
	}

	void Update ()
	{
		leerTouch();
	}
	
	void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			goReviveNo();
		}

		foreach(Touch touch in Input.touches){
			
			Vector3 position = Vector3.zero;
			
			position.x = touch.position.x;
			position.y = touch.position.y;
			
			// Only a touch that ends triggers a button; the began and moved handlers are empty.
			if(touch.phase == TouchPhase.Began){
				OnPointerDown(position);
			}else if(touch.phase == TouchPhase.Ended){
				OnPointerUp(position);
			}else if(touch.phase == TouchPhase.Moved){
				OnPointer(position);
			}
		}
	}
	
	void OnPointerDown(Vector3 position)
	{}
	
	void OnPointerUp(Vector3 position)
	{
		Debug.Log("OnPointerUp");
		Ray ray = _camera.ScreenPointToRay(position);
		RaycastHit hitInfo = new RaycastHit();
		// The ray here reaches 20 units and only hits the _Layer mask.
		bool hit = Physics.Raycast(ray, out hitInfo, 20f, _Layer);
		if (hit)
		{
			GameObject pressed = hitInfo.transform.gameObject;
			Debug.Log(pressed.name);
			switch(pressed.name)
			{

				case "btn_coins":
					goReviveYesCoins();
					break;
				case "btn_reward":
					goReviveYesVideo();
					break;
				case "btn_skip":
					goReviveNo();
					break;
			}
		}
	}
	
	void OnPointer(Vector3 position)
	{}

	/// <summary>
	/// No balance check is made here; the coin button is hidden in Start when funds are short.
	/// </summary>
	void goReviveYesCoins()
	{
		Debug.Log( "goReviveYesCoins()" );
		Market.Store.Instance.FindCoin().Stock -= Common.revive_coins;
		Market.Store.Instance.Save();

		GameObject.Find("Game").GetComponent<Game>().setRevive();
		Destroy( gameObject );
	}

	/// <summary>
	/// Flags the video on the game, then shows the rewarded ad. The revive or end happens later, in
	/// onAdRewardedClosed.
	/// </summary>
	void goReviveYesVideo()
	{
		Debug.Log( "goReviveYesVideo()" );
		GameObject.Find("Game").GetComponent<Game>().setVioVideo(true);
		BxLib.BxAds.BxAds.GetInstance().SetAdReward( 666 );
		BxLib.BxAds.BxAds.GetInstance().ShowRewardedAd();
	}

	void goReviveNo()
	{
		Debug.Log( "goReviveNo()" );
		GameObject.Find("Game").GetComponent<Game>().setGameState(eGameState.end);
		Destroy( gameObject );
	}

	public void onAdLoadClosed(){}
	
	public void onAdWinClosed(){}
	
	public void onAdLoseClosed(){}
	
	public void onAdExitClosed(){}
	
	/// <summary>
	/// A completed video clears the video flag and revives. A skipped or failed one ends the game,
	/// the same as the skip button.
	/// </summary>
	public void onAdRewardedClosed( bool result )
	{
		if( result )
		{
			GameObject.Find("Game").GetComponent<Game>().setVioVideo(false);
			GameObject.Find("Game").GetComponent<Game>().setRevive();
			Destroy( gameObject );
		}else goReviveNo();
	}
}
