/*
 * Runs the main menu: scene navigation, rating, sharing and the remove-ads purchase. Start sets
 * which buttons are visible from the purchase state and the ads library, and starts a one-time
 * sign-in. Escape first leaves the cross-promotion bubble mode, and otherwise asks the ads library
 * to begin exiting. The app quits once onAdExitClosed is called, which is why the menu registers
 * as an ad listener.
 */
using UnityEngine;

public class GuiMainMenu : MonoBehaviour, BxLib.BxAds.IBXListener
{

	[SerializeField] private GameObject GuiInGameOptionsType;

	private GameObject _guiInGameOptions;

	[SerializeField] GameObject _btn_removeads;
	[SerializeField] GameObject _btn_rate;

	void Start ()
	{
		// Scales the menu root by the configured X and Y factors.
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);

		// The leaderboard button is destroyed when no LeaderBoard object is present, so tapping it
		// can never look up a missing object.
		if(GameObject.Find("LeaderBoard") == null) 
			Destroy(GameObject.Find("btn_leaderboard"));

		Market.Store store = Market.Store.Instance;
		Market.Ticket ticket = store.FindTicket("removeads");
		// Offers remove-ads only while that ticket has not been bought.
		_btn_removeads.SetActive( !ticket.IsBought() );

		_btn_rate.SetActive( BxLib.BxAds.BxAds.GetInstance().ShowRate() );

		// Google Plus
		BxLib.BxAds.BxAds.GetInstance().ShowGooglePlus();

		// Login Google Games
		if( !Configuration.Instance.getLoginLeaderboardShowed() )
		{
			// The flag is stored before the login call, so the login is only attempted on the
			// first start, even if it fails.
			Configuration.Instance.setLoginLeaderboardShowed();
			BxLib.BxAds.BxAds.GetInstance().GPGLogin();
		}

		// AD Delegate
		BxLib.BxAds.BxAds.GetInstance().AddListener( this );
	}

	// Update is called once per frame
	void Update ()
	{
		leerTouch();
	}
	
	void setCoins()
	{
		Market.Store.Instance.Give(Market.Store.Instance.FindCoin(), Mathf.Floor(500000));
		Market.Store.Instance.Save();
	}

	/// <summary>
	/// Purchase callback: hides the remove-ads button once the purchase succeeds.
	/// </summary>
	void buySuccess( Market.ITransaction transaction )
	{
		Debug.Log("remove ads success");
		_btn_removeads.SetActive( false );
	}
	
	/// <summary>
	/// Unlike the other screens, this ray uses no layer mask, so the nearest collider within 10
	/// units decides the tap.
	/// </summary>
	void OnPointerDown(Vector3 position)
	{
	    foreach (Camera cam in Camera.allCameras) {
		if (cam.name == "GUI Camera")
						{
								Ray ray = cam.ScreenPointToRay(position);
								RaycastHit hitInfo = new RaycastHit();
								bool hit = Physics.Raycast(ray, out hitInfo, 10f);
								if (hit)
								{
										GameObject pressed = hitInfo.transform.gameObject;
										switch(pressed.name)
										{
												case "btn_play":
														Application.LoadLevel("SceneCarSelection");
														break;
												case "btn_options":
														Application.LoadLevel("SceneOptions");
														break;
												case "btn_leaderboard":
														GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>().showLeaderBoard();
														break;
												case "btn_rate":
														// The store link comes from an ads-library property,
														// with a hard-coded fallback.
														BxLib.BxAds.BxAds.GetInstance().OnRate( BxLib.BxAds.BxAds.GetInstance().GetStringProperty( "market_url", "https://play.google.com/store/apps/details?id=com.example.racegame" ) );
														break;
												case "btn_share":
														BxLib.BxAds.BxAds.GetInstance().OnShare( "Race the Traffic Nitro", "Hey! I'm playing Race the Traffic Nitro. Get your car and let's race! https://play.google.com/store/apps/details?id=com.example.racegame" );
														break;
												case "btn_removeads":
														// buySuccess is passed along so the button hides
														// after a successful purchase.
														Market.Store.Instance.buyRemoveAds( this.buySuccess );
														break;
										}
								}
						}
				}
			}
	
	/// <summary>
	/// Escape closes bubble mode if it is active. Otherwise it asks the ads library to begin
	/// exiting, which ends in onAdExitClosed quitting the app.
	/// </summary>
	void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if( BxLib.BxAds.CrossPromotion.CrossPromotionManager.GetInstance().isInBubbleMode ) 
			{
				BxLib.BxAds.CrossPromotion.CrossPromotionManager.GetInstance().ExitBubbleMode();
			}
			else
			{
				BxLib.BxAds.BxAds.GetInstance().OnExitGame();
			}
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

	/// <summary>
	/// Hides the social button shown in Start and stops receiving ad callbacks.
	/// </summary>
	void OnDestroy()
	{
		BxLib.BxAds.BxAds.GetInstance().HideGooglePlus();
		BxLib.BxAds.BxAds.GetInstance().RemoveListener( this );
	}

	void ExitApplication()
	{
		Application.Quit();
	}

	public void onAdLoadClosed(){}
	
	public void onAdWinClosed(){}
	
	public void onAdLoseClosed(){}
	
	/// <summary>
	/// The only ad callback used here; quitting waits for the exit flow to close.
	/// </summary>
	public void onAdExitClosed(){ ExitApplication(); }
	
	public void onAdRewardedClosed( bool result ){}
}
