/*
 * Runs the in-app store: four coin packs, remove-ads, unlock-all and restore. Start hides tickets
 * already bought and shows the coin balance. Purchase callbacks update buttons and the balance
 * label after a successful purchase. A restore-success handler is subscribed on the shared store
 * in Start and removed in OnDestroy, so both ends of the subscription must stay paired.
 */
using UnityEngine;

public class GuiStore : MonoBehaviour
{
	[SerializeField] LayerMask Layer;
	[SerializeField] private GameObject _btn_removeads;
	[SerializeField] private GameObject _btn_unlockall;
	[SerializeField] private GameObject _btn_restoreTransactions;

	[SerializeField] private TextMesh _labelMoney;

	// Use this for initialization
	void Start ()
	{
		transform.localScale = new Vector3(Configuration.Instance.getScaleXFactor(), Configuration.Instance.getScaleYFactor(), 1);

		Market.Ticket ticketRemoveAds = Market.Store.Instance.FindTicket("removeads");
		// Buttons are only offered for tickets not yet bought.
		_btn_removeads.SetActive( !ticketRemoveAds.IsBought() );

		Market.Ticket ticketUnlockAll = Market.Store.Instance.FindTicket("unlockall");			
		_btn_unlockall.SetActive( !ticketUnlockAll.IsBought() );

		// The balance is formatted with group separators and no decimals.
		_labelMoney.text = Market.Store.Instance.FindCoin().Stock.ToString("n0");

		// The restore button starts hidden, but restore results are still listened for.
		_btn_restoreTransactions.SetActive( false );
		listenRestoreTransactionsSuccess();
	}
	
	// Update is called once per frame
	void Update ()
	{
		leerTouch();
	}

	/// <summary>
	/// Unlocking everything also hides remove-ads, since both tickets are covered.
	/// </summary>
	void buyUnlockAllSuccess( Market.ITransaction transaction )
	{
		Debug.Log("UnlockAll success");
		_btn_removeads.SetActive(false);
		_btn_unlockall.SetActive(false);
	}

	void buyRemoveAdsSuccess( Market.ITransaction transaction )
	{
		Debug.Log("remove ads success");
		_btn_removeads.SetActive(false);
	}

	/// <summary>
	/// Refreshes the balance from the store, then detaches itself from this transaction's Success
	/// event.
	/// </summary>
	void buyCoinsSuccess( Market.ITransaction transaction )
	{
		Debug.Log("buy coins success");
		_labelMoney.text = Market.Store.Instance.FindCoin().Stock.ToString("n0");
		transaction.Success -= this.buyCoinsSuccess;
		_btn_removeads.SetActive( false );
	}

	/// <summary>
	/// Must be balanced by the unsubscribe in OnDestroy, or the store keeps calling a destroyed
	/// screen.
	/// </summary>
	void listenRestoreTransactionsSuccess()
	{
		Debug.Log("restoreTransactionsSuccess");
		Market.Store.Instance.restoreTransactionSucceded += restoreTransactionsSuccess;
	}

	/// <summary>
	/// Re-reads both tickets, so restored purchases hide their buttons.
	/// </summary>
	void restoreTransactionsSuccess()
	{
		_btn_removeads.SetActive( !Market.Store.Instance.FindTicket("removeads").IsBought() );
		_btn_unlockall.SetActive( !Market.Store.Instance.FindTicket("unlockall").IsBought() );
	}

	void OnDestroy()
	{
		Market.Store.Instance.restoreTransactionSucceded -= restoreTransactionsSuccess;
	}
	
	void OnPointerDown(Vector3 position)
	{
	    foreach (Camera cam in Camera.allCameras) {
		if (cam.name == "GUI Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit hitInfo = new RaycastHit();
				bool hit = Physics.Raycast(ray, out hitInfo, 10f, Layer);
				if (hit)
				{
					GameObject pressed = hitInfo.transform.gameObject;
					switch(pressed.name)
					{
						// Each pack passes its product id and coin amount, from 100,000 up to
						// 1,250,000.
						case "btn_buy1":
							Market.Store.Instance.BuyCoins("coins1", 100000f, this.buyCoinsSuccess );
							break;
						case "btn_buy2":
							Market.Store.Instance.BuyCoins("coins2", 250000f, this.buyCoinsSuccess );
							break;
						case "btn_buy3":
							Market.Store.Instance.BuyCoins("coins3", 650000f, this.buyCoinsSuccess );
							break;
						case "btn_buy4":
							Market.Store.Instance.BuyCoins("coins4", 1250000f, this.buyCoinsSuccess );
							break;
						case "btn_remove_ads":
							Market.Store.Instance.buyRemoveAds( this.buyRemoveAdsSuccess );							
							break;
						case "btn_unlock_all":
							Market.Store.Instance.BuyUnlockAll( this.buyUnlockAllSuccess );
							break;
						case "btn_restoreTransactions":
							Market.Store.Instance.restoreTransactions();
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
	/// Escape loads mode selection, while the on-screen back button loads car selection.
	/// </summary>
	void leerTouch()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("SceneModeSelection");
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
