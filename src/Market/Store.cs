/*
 * Runs the game's single store. It holds currencies and tickets (items, car upgrades and cars),
 * their amounts, the purchase flows and a JSON save file. Awake makes the first instance the
 * shared Instance and runs Initialize, which merges the ticket arrays into m_tickets and then
 * loads the save. Start maps the in-app SKUs and starts OpenIAB. The buy methods build a
 * transaction and pass it to Buy, which attaches Save to its Success event before calling
 * Excecute; most of them also save directly. Save and Read do nothing until m_initialized is set.
 */
using OnePF;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Market {
	public class Store : MonoBehaviour {

		/// <summary>
		/// Set only by the Awake that runs first. Later copies destroy themselves, so Instance
		/// refers to the store that ran Initialize.
		/// </summary>
		private static Store s_instance = null;

		[SerializeField] TicketCarUpgrade[] m_upgrades;
		[SerializeField] TicketCar[] m_cars;
		
		[SerializeField] protected string m_androidKey;
		[SerializeField] protected string m_iosKey;
		
		[SerializeField] protected string m_filePath;
		/// <summary>
		/// Written into every save and compared on Read. A file whose Key differs is not applied,
		/// so the current values stay.
		/// </summary>
		[SerializeField] protected string m_key;

		[SerializeField] Currency[] m_currencies = null;
		[SerializeField] Ticket[] m_items = null;

		/// <summary>
		/// Built in Initialize from m_items, m_upgrades and m_cars, in that order. Ticket lookups,
		/// Save and Read all go through this list, so it is null before Initialize.
		/// </summary>
		protected List<Ticket> m_tickets = null;

		/// <summary>
		/// Starts as the time Initialize ran and is replaced by the saved value when a matching
		/// file is read.
		/// </summary>
		DateTime m_rewardDate;

		/// <summary>
		/// Guards Save and Read. A duplicate destroyed in Awake never sets it, so the Save in its
		/// OnDestroy leaves the file alone.
		/// </summary>
		bool m_initialized = false;

		/// <summary>
		/// Raised once for each restored SKU, whether or not the SKU matched a ticket.
		/// </summary>
		public event Action restoreTransactionSucceded;

		public Store () {
		}

		public TicketCarUpgrade FindUpgradeTicket(ePlayerCarType car, eUpgradeType upgradeType)
		{
			foreach(TicketCarUpgrade ticket in m_upgrades)
			{
				if(ticket.upgradeType == upgradeType && ticket.carType == car)
				{
					return ticket;
				}
			}

			return null;
		}

		public TicketCar FindCarTicket(ePlayerCarType carType)
		{
			foreach(TicketCar ticket in m_cars)
			{
				if(ticket.carType == carType)
				{
					return ticket;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Looks up the currency by the id "coin". Coins differs: it reads whichever currency is
		/// first in the array.
		/// </summary>
		public Currency FindCoin()
		{
			foreach(Currency i in m_currencies)
			{
				if(i.Id == "coin")
				{
					return i;
				}
			}
			return null;
		}

		/// <summary>
		/// Save runs right after Buy whether or not the transaction went through.
		/// checkAllTicketsPurchased may then mark unlockall as owned and save again.
		/// </summary>
		public void buyCar(TicketCar carTicket)
		{
			Currency c = Instance.FindCoin();
			TransactionCar tc = new TransactionCar(carTicket, c);
			Instance.Buy(tc);
			Instance.Save();
			Instance.checkAllTicketsPurchased();
		}

		public void buyCarUpgrade(TicketCarUpgrade upgradeTicket)
		{
			Currency c = Instance.FindCoin();
			TransactionUpgrade tu = new TransactionUpgrade(upgradeTicket, c);
			Instance.Buy(tu);
			Instance.Save();
			Instance.checkAllTicketsPurchased();
		}

		public void buyRemoveAds(TransactionHandler buySuccess)
		{
			Ticket removeAdsTicket = FindTicket("removeads");
			TransactionRemoveAds transactionRA = new TransactionRemoveAds(removeAdsTicket, true);
			transactionRA.Success += buySuccess;
			Buy(transactionRA);
			Save();
		}

		/// <summary>
		/// Coins are credited by TransactionGiveCoins itself. Success also fires removeAds, so any
		/// coin pack marks the removeads ticket as owned.
		/// </summary>
		public void BuyCoins(string pTicketName, float pCoins, TransactionHandler buySuccess)
		{
			TransactionGiveCoins transactionIAP = new TransactionGiveCoins(FindTicket(pTicketName), FindCoin(), pCoins);
			transactionIAP.Success += buySuccess;
			transactionIAP.Success += removeAds;
			Buy(transactionIAP);
			Save();
		}

		/// <summary>
		/// On success, unlockAll maxes every upgrade, gives each car and the removeads ticket, and
		/// saves; then the caller's handler runs.
		/// </summary>
		public void BuyUnlockAll(TransactionHandler buySuccess)
		{
			Ticket unlockAllTicket = FindTicket("unlockall");
			TransactionUnlockAll transactionUA = new TransactionUnlockAll(unlockAllTicket, true);
			transactionUA.Success += unlockAll;
			transactionUA.Success += buySuccess;
			Buy(transactionUA);
			Save();
		}

		/// <summary>
		/// The transaction argument is not read, which lets OnTransactionRestored call this with
		/// null.
		/// </summary>
		void unlockAll(ITransaction transaction)
		{
			foreach(TicketCarUpgrade i in m_upgrades)
			{
				i.upgradeLevel = Common.cMaxUpgrade;
			}
			foreach(TicketCar i in m_cars)
			{
				i.Quantity = 1.0f;
			}
			Ticket removeAdsTicket = FindTicket("removeads");
			removeAdsTicket.Quantity = 1;
			Save();
		}

		void removeAds(ITransaction transaction)
		{
			Ticket removeAdsTicket = FindTicket("removeads");
			removeAdsTicket.Quantity = 1;
			Save();
		}

		/// <summary>
		/// Example: if every upgrade is at Common.cMaxUpgrade but one car has quantity 0,
		/// purchasedAll stays false and unlockall is untouched. With no upgrades and no cars the
		/// check passes. The method only ever sets unlockall, never clears it.
		/// </summary>
		public void checkAllTicketsPurchased()
		{
			bool purchasedAll = true;
			foreach(TicketCarUpgrade i in m_upgrades)
			{
				if(i.upgradeLevel != Common.cMaxUpgrade)
				{
					purchasedAll = false;
				}
			}
			foreach(TicketCar i in m_cars)
			{
				if(i.Quantity == 0)
				{
					purchasedAll = false;
				}
			}
			if(purchasedAll)
			{
				Ticket unlockAllTicket = FindTicket("unlockall");
				unlockAllTicket.Quantity = 1;
				Save();
			}
		}

		/// <summary>
		/// Zeroes every upgrade level, every ticket quantity and the coin stock, then overwrites
		/// the save. Upgrades and cars are also in m_tickets, so their quantities are zeroed by
		/// both loops.
		/// </summary>
		public void resetStore()
		{
			foreach (TicketCarUpgrade i in m_upgrades)
			{
				i.upgradeLevel = 0;
				i.Quantity = 0;
			}
			foreach (TicketCar i in m_cars)
			{
				i.Quantity = 0;
			}
			foreach (Ticket i in m_tickets)
			{
				i.Quantity = 0;
			}
			FindCoin().Stock = 0;
			Debug.Log("ENTRO AL RESET");
			Save();
		}

		/// <summary>
		/// Matches only tickets that report IsIAP and whose IdIAP equals the SKU, which maps
		/// restored store SKUs back to tickets.
		/// </summary>
		public Ticket FindTicketIAP (string iapId) {
			foreach(Ticket i in m_tickets) {
				if(i.IsIAP() && (i.IdIAP == iapId)) {
					return i;
				}
			}

			return null;
		}

		/// <summary>
		/// The handlers are attached on each call, and both the success and the failure callback
		/// detach all three, so a finished restore leaves none subscribed.
		/// </summary>
		public void restoreTransactions() {
			OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
			OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
			OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
			OpenIAB.restoreTransactions();
		}

		void OnTransactionRestored(string sku)
		{
			// An unknown SKU is only logged. A known SKU sets its ticket to quantity 1, and
			// unlockall also runs unlockAll, which maxes everything and saves.
			Ticket t = FindTicketIAP(sku);
			if(t != null) {
				if (t.Id == "unlockall") {
					unlockAll(null);
				}

				t.Quantity = 1;

				BxLib.BxAds.BxAds.GetInstance().OnPurchaseCompleted();
			}

			Debug.Log("Transaction restored: " + sku);

			if (restoreTransactionSucceded != null) {
				restoreTransactionSucceded();
			}
		}
		
		void OnRestoreSucceeded() {
			Debug.Log("Transactions restored successfully");
			OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
			OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
			OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
		}
		
		void OnRestoreFailed(string error) {
			Debug.Log("Transaction restore failed: " + error);
			OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
			OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
			OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
		}

		public static Store Instance 
		{
			get {
				return s_instance;
			}
		}

		public string FilePath
		{
			get
			{
				return m_filePath;
			}
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		/// <summary>
		/// Setting Coins becomes a Give of the difference on the first currency. With 100 coins,
		/// assigning 150 gives 50 and assigning 80 gives -30. The getter returns 0 when the array
		/// is empty.
		/// </summary>
		public float Coins
		{
			get
			{
				if(m_currencies.Length > 0)
				{
					return m_currencies[0].Stock;
				}
				return 0.0f;
			}
			set
			{
				float quantity = value - this.Coins;
				this.Give(m_currencies[0], quantity);
			}
		}

		public DateTime RewardDate 
		{
			get
			{
				return m_rewardDate;
			}
		}

		public bool Initialized 
		{
			get
			{
				return m_initialized;
			}
		}
		/// <summary>
		/// Keeps the first store alive across scene loads and destroys the GameObject of any later
		/// one, so duplicates never initialize.
		/// </summary>
		private void Awake()
		{
			if(s_instance == null) 
			{
				s_instance = this;
				DontDestroyOnLoad(gameObject);

				Initialize();
			}
			else 
			{
				Destroy(gameObject);
			}
		}
		/// <summary>
		/// m_initialized must be set before Read, because Read returns at once otherwise. Setting
		/// m_rewardDate first gives it a value when no save exists.
		/// </summary>
		protected virtual void Initialize()
		{
			m_tickets = new List<Ticket>();

			m_tickets.AddRange(m_items);
			m_tickets.AddRange(m_upgrades);
			m_tickets.AddRange(m_cars);

			m_rewardDate = DateTime.Now;
			m_initialized = true;

			Read();
		}

		private void OnEnable()
		{
			IAPListener.Create ();
		}
		
		private void OnDisable()
		{
			IAPListener.Instance.Terminate ();
		}
		
		/// <summary>
		/// Each successful IAPListener purchase is handed to IAP_PurchaseSucceded, which consumes
		/// it.
		/// </summary>
		private void Start()
		{
			IAPListener.Instance.PurchaseSucceded += IAP_PurchaseSucceded;

			// Each IAP ticket's SKU is mapped to the same id on the Google store before
			// OpenIAB.init runs.
			foreach(Ticket i in m_tickets) {
				if(i.IsIAP ()) {
					OpenIAB.mapSku(i.IdIAP, OpenIAB_Android.STORE_GOOGLE, i.IdIAP);
				}
			}
			
			// The init options verify everything, pick the installer's store before the best fit,
			// skip the inventory check, and register m_androidKey as the key for the Google store.
			Options opciones = new Options();
			opciones.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			opciones.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
			opciones.checkInventory = false;
			opciones.storeKeys = new Dictionary<string, string>();
			opciones.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, m_androidKey);
			OpenIAB.init(opciones);
		}

		void IAP_PurchaseSucceded (Purchase obj)
		{
			OpenIAB.consumeProduct (obj);
			Debug.Log ("CONSUMED: " + obj);
		}
		
		void QueryInventorySucceded(Inventory obj)
		{
			List<Purchase> purchases = obj.GetAllPurchases();
			foreach(Purchase p in purchases)
			{
				OpenIAB.consumeProduct(p);
			}
		}

		/// <summary>
		/// Saves before unbinding. On a duplicate store this Save is skipped because m_initialized
		/// is false.
		/// </summary>
		private void OnDestroy()
		{
			Save();
			OpenIAB.unbindService();
		}

		void Update () {
		}

		/// <summary>
		/// Goes through the Coins setter, so the amount reaches the first currency via Give. A
		/// negative amount subtracts with no floor.
		/// </summary>
		public void GainCoins(float coins)
		{
			this.Coins = this.Coins + coins;
		}

		public Ticket FindTicket(string id)
		{
			foreach(Ticket i in m_tickets)
			{
				if(i.Id == id)
				{
					return i;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null both when no ticket has the id and when the ticket is not a T, since is
		/// gives false for null.
		/// </summary>
		public T FindTicket<T>(string id) where T : Ticket
		{
			Ticket i = FindTicket(id);
			if(i is T) {
				return (T) i;
			}

			return null;
		}

		/// <summary>
		/// Returns true if transaction could be excecuted
		/// </summary>
		/// <param name="transaction">Transaction.</param>
		public bool Buy(ITransaction transaction)
		{
			// Only a null transaction returns false. True means Excecute was called, not that the
			// purchase succeeded.
			if(transaction == null)
			{
				return false;
			}
			transaction.Success += this.TransactionCompleted;
			transaction.Fail += this.TransactionRejected;
			transaction.Excecute();

			return true;
		}

		public bool Give(Currency c, float quantity)
		{
			if(c == null)
			{
				return false;
			}
			c.Stock = c.Stock + quantity;
			return true;
		}

		/// <summary>
		/// Tickets are searched before currencies, so a ticket that shares an id with a currency
		/// receives the amount.
		/// </summary>
		public bool Give(string id, float quantity)
		{
			Ticket t = FindTicket(id);
			if(t != null)
			{
				return this.Give (t, quantity);
			}
			Currency c = FindCurrency(id);
			if(c != null)
			{
				return this.Give (c, quantity);
			}
			return false;
		}

		/// <summary>
		/// Zero is rejected here, while Give(Currency) accepts it. Negative amounts are applied as
		/// given.
		/// </summary>
		public bool Give(Ticket ticket, float quantity)
		{
			if(ticket == null)
			{
				return false;
			}
			if(quantity == 0.0f)
			{
				return false;
			}
			ticket.Quantity = ticket.Quantity + quantity;

			return true;
		}

		/// <summary>
		/// Returns false if not enough units in inventory.
		/// </summary>
		/// <returns><c>true</c>, if units were taken, <c>false</c> otherwise.</returns>
		/// <param name="ticket">Ticket.</param>
		/// <param name="quantity">Quantity.</param>
		public bool Take(Ticket ticket, float quantity)
		{
			if(ticket == null)
			{
				return false;
			}
			if(quantity == 0.0f)
			{
				return false;
			}
			// Partial takes are refused: holding 2 and asking for 3 changes nothing and returns
			// false.
			if(ticket.Quantity < quantity)
			{
				return false;
			}
			ticket.Quantity = ticket.Quantity - quantity;

			if(ticket.Quantity <= 0.0f && this.IsEquipped(ticket))
			{
				this.Unequip(ticket);
			}

			return true;
		}

		public bool Take(Currency exchange, float quantity)
		{
			if(exchange == null)
			{
				return false;
			}
			// Enough treats an equal stock as sufficient: a stock of 50 and a quantity of 50
			// leaves 0 and returns true.
			if(this.Enough(exchange, quantity))
			{
				exchange.Stock = exchange.Stock - quantity;
				return true;
			}

			return false;
		}
	
		public bool Enough(Currency exchange, float quantity)
		{
			if(exchange == null)
			{
				return false;
			}
			if(exchange.Stock < quantity)
			{
				return false;
			}
			return true;
		}

		public bool IsEquipped(Ticket t)
		{
			if(t == null)
			{
				return false;
			}
			// A ticket with no units reports unequipped even if its Equipped flag is still set.
			if(t.Quantity <= 0.0f)
			{
				return false;
			}

			return t.Equipped;
		}

		public bool Equip(Ticket t)
		{
			if(t == null)
			{
				return false;
			}
			// Needs a positive quantity. Other tickets' Equipped flags are not touched.
			if(t.Quantity <= 0.0f)
			{
				return false;
			}
			t.Equipped = true;
			return true;
		}

		public bool Unequip(Ticket t)
		{
			if(t == null)
			{
				return false;
			}
			if(t.Equipped == false)
			{
				return false;
			}

			t.Equipped = false;

			return true;
		}

		public Currency FindCurrency(string id)
		{
			foreach(Currency i in m_currencies)
			{
				if(i.Id == id)
				{
					return i;
				}
			}
			return null;
		}

		/// <summary>
		/// Attached by Buy to each transaction's Success, so every completed purchase is written to
		/// disk.
		/// </summary>
		private void TransactionCompleted(ITransaction transaction)
		{
			Save();
		}

		private void TransactionRejected(ITransaction transaction)
		{

		}

		/// <summary>
		/// A missing file keeps the values from the inspector and Initialize. Reward Date is read
		/// back from the text that DateTime.ToString wrote in Save.
		/// </summary>
		private void Read () {
			if(!m_initialized) {
				return;
			}

			string pathCombined = Path.Combine(Application.persistentDataPath, this.FilePath);
			if(!File.Exists(pathCombined))
			{
				return;
			}
			
			StreamReader reader = new StreamReader(pathCombined);
			JSONNode node = JSON.Parse(reader.ReadToEnd());
			if(node != null)
			{
				if(node["Key"].Value.Equals(Key))
				{
					m_rewardDate = DateTime.Parse(node["Reward Date"].Value);
					
					JSONNode currencies = node["Currencies"];
					if(currencies != null)
					{
						foreach(Currency c in m_currencies)
						{
							// Each currency and ticket reads the entry under its own id, so file
							// entries with ids that match nothing here are ignored.
							c.Parse(currencies[c.Id]);
						}
					}
					
					JSONNode tickets = node["Tickets"];
					if(tickets != null)
					{
						foreach(Ticket t in m_tickets)
						{
							t.Parse(tickets[t.Id]);
						}
					}
				}
			}
			reader.Close();
		}

		/// <summary>
		/// Rebuilds the whole file and overwrites it each time: Key, Reward Date, then Currencies
		/// and Tickets objects keyed by id.
		/// </summary>
		public void Save()
		{
			if(!m_initialized) {
				return;
			}

			JSONClass node = new JSONClass();
			node["Key"] = Key;
			node["Reward Date"] = m_rewardDate.ToString();
			
			JSONClass currencies = new JSONClass();
			foreach(Currency c in m_currencies)
			{
				currencies.Add(c.Id, c.Node());
			}
			
			JSONClass tickets = new JSONClass();
			foreach(Ticket t in m_tickets)
			{
				// JSONClass.Add overwrites a repeated id. It stores an empty id under a random
				// GUID, which Read cannot look up later.
				tickets.Add(t.Id, t.Node());
			}
			
			node.Add("Currencies", currencies);
			node.Add("Tickets", tickets);
			
			string pathCombined = Path.Combine(Application.persistentDataPath, m_filePath);
			StreamWriter writer = new StreamWriter(pathCombined);
			writer.Write(node.ToString());
			writer.Close();
		}
	}
}
