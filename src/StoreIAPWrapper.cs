/*
 * Connects the game to a BillingStore. Instantiate binds the listener and keeps only the items the
 * store knows, filling in their text, and every later outcome is reported to that listener.
 * Purchase counts per ID and currency balances live in this object's dictionaries, not in the
 * store, and a store refund lowers the count. Purchases and restores call the listener set by
 * Instantiate, so Instantiate must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.Billing
{
	/// <summary>
	/// IIAPWrapper over the app store's billing service.
	/// </summary>
	public class StoreIAPWrapper : IIAPWrapper
	{
		BillingStore _store;
		IIAPEventListener _listener;
		List<IAPItem> _items = new List<IAPItem>();
		/// <summary>
		/// A missing key means zero. Paid purchases add one, restores set one, and refunds subtract
		/// one.
		/// </summary>
		Dictionary<string, int> _purchaseCounts = new Dictionary<string, int>();
		Dictionary<string, decimal> _balances = new Dictionary<string, decimal>();
		bool _isInstantiated;
		bool _debug;
		
		public StoreIAPWrapper(BillingStore store)
		{
			_store = store;
			// Subscribed once per wrapper, so a refund that arrives before Instantiate finds no
			// items and is dropped.
			_store.OnRefund += OnStoreRefund;
		}
		
		public IIAPItem[] AllPurchasableItems
		{
			get{return _items.ToArray();}
		}
		
		public IIAPItem[] AllConsumablePurchasableItems
		{
			get{return ItemsOfType(PurchaseType.Consumable);}
		}
		
		public IIAPItem[] AllNonConsumablePurchasableItems
		{
			get{return ItemsOfType(PurchaseType.NonConsumable);}
		}
		
		public IIAPItem[] AllSubscriptions
		{
			get{return ItemsOfType(PurchaseType.Subscription);}
		}
		
		public bool IsInstantiated
		{
			get{return _isInstantiated;}
		}
		
		/// <summary>
		/// args[0] must be the listener and every later argument an IAPItem, or the casts throw.
		/// Re-instantiating clears the item list but keeps purchase counts and balances.
		/// </summary>
		public void Instantiate(params object[] args)
		{
			_listener = (IIAPEventListener)args[0];
			_items.Clear();
			// If the store is unavailable, no items load, which yields CRITICAL_ERROR.
			for(int i = 1; i < args.Length && _store.Available; i++)
			{
				IAPItem item = (IAPItem)args[i];
				string[] product = _store.GetProduct(item.ID);
				if(product == null)
				{
					Log("The store lacks " + item.ID);
					continue;
				}
				item.SetName(product[0]);
				item.SetDescription(product[1]);
				item.SetLocalizedPrice(product[2]);
				_items.Add(item);
			}
			// Example: with three items passed and two found, 2 < 3 gives SUCCESS_WITH_ERRORS.
			// Zero loaded gives CRITICAL_ERROR regardless of how many items were passed.
			IAPState state = _items.Count == 0 ? IAPState.CRITICAL_ERROR
				: _items.Count < args.Length - 1 ? IAPState.SUCCESS_WITH_ERRORS : IAPState.SUCCESS;
			_isInstantiated = state != IAPState.CRITICAL_ERROR;
			_listener.IAPReady(state);
		}
		
		public void SetDebugMode(bool debug)
		{
			_debug = debug;
		}
		
		public void InitiatePurchase(object obj)
		{
			string id = IdOf(obj);
			IAPItem item = FindItem(id);
			// The checks run in this order. A purchase before a successful Instantiate reports
			// BILLER_NOT_READY even for an unknown ID, and an owned non-consumable is refused
			// before store availability is checked.
			if(!_isInstantiated)
				_listener.Failed(Failure(id, item, PurchaseFailureReason.BILLER_NOT_READY));
			else if(item == null)
				_listener.Failed(Failure(id, item, PurchaseFailureReason.ITEM_UNAVAILABLE));
			else if(item.PurchaseType == PurchaseType.NonConsumable && GetPurchaseCount(id) > 0)
				_listener.Failed(Failure(id, item, PurchaseFailureReason.CANNOT_REPURCHASE_NON_CONSUMABLE));
			else if(!_store.Available)
				_listener.Failed(Failure(id, item, PurchaseFailureReason.BILLING_UNAVAILABLE));
			else
				switch(_store.Buy(id))
				{
					case StoreAnswer.Paid:
						_purchaseCounts[id] = GetPurchaseCount(id) + 1;
						Log("Purchase of " + id + " completed");
						_listener.Purchased(new PurchaseCompleteEvent(item));
						break;
					case StoreAnswer.Unpaid:
						_listener.Failed(Failure(id, item, PurchaseFailureReason.PAYMENT_DECLINED));
						break;
					case StoreAnswer.Cancelled:
						_listener.Cancelled(Failure(id, item, PurchaseFailureReason.USER_CANCELLED));
						break;
					case StoreAnswer.Deferred:
						Log("Purchase of " + id + " deferred");
						_listener.Deferred(item);
						break;
				}
		}
		
		public void RestoreTransactions()
		{
			// Only loaded items with a zero count are restored, and their count is set to 1, so
			// repeated restores report each item once. The final callback passes store
			// availability as the success flag.
			if(_store.Available)
				foreach(string id in _store.Owned)
				{
					IAPItem item = FindItem(id);
					if(item != null && GetPurchaseCount(id) == 0)
					{
						_purchaseCounts[id] = 1;
						Log("Purchase of " + id + " restored");
						_listener.Purchased(new PurchaseCompleteEvent(item));
					}
				}
			_listener.TransactionsRestored(_store.Available);
		}
		
		public IIAPItem GetIAPItemById(object obj)
		{
			return FindItem(IdOf(obj));
		}
		
		public int GetPurchaseCount(object obj)
		{
			int count;
			string id = IdOf(obj);
			// An ID with no loaded item reads as zero even if a count is stored, for example after
			// re-instantiating without that item.
			return FindItem(id) != null && _purchaseCounts.TryGetValue(id, out count) ? count : 0;
		}
		
		public decimal GetCurrencyBalance(string currencyID)
		{
			decimal balance;
			return _balances.TryGetValue(currencyID, out balance) ? balance : 0;
		}
		
		public bool DebitBalance(string currencyID, decimal amount)
		{
			decimal balance = GetCurrencyBalance(currencyID);
			if(balance < amount)
				return false;
			_balances[currencyID] = balance - amount;
			return true;
		}
		
		public void CreditBalance(string currencyID, decimal amount)
		{
			_balances[currencyID] = GetCurrencyBalance(currencyID) + amount;
		}
		
		void OnStoreRefund(string id)
		{
			IAPItem item = FindItem(id);
			if(item == null)
				return;
			// Math.Max keeps the count at zero for a refund the wrapper never counted, and the
			// listener is still told.
			_purchaseCounts[id] = Math.Max(0, GetPurchaseCount(id) - 1);
			Log("Purchase of " + id + " refunded");
			_listener.Refund(item);
		}
		
		IIAPItem[] ItemsOfType(PurchaseType type)
		{
			return _items.Where(i => i.PurchaseType == type).ToArray<IIAPItem>();
		}
		
		static string IdOf(object obj)
		{
			IIAPItem item = obj as IIAPItem;
			// Accepts an item or its ID string. Any other object yields a null ID.
			return item != null ? item.ID : obj as string;
		}
		
		IAPItem FindItem(string id)
		{
			return _items.Find(i => i.ID == id);
		}
		
		PurchaseFailedEvent Failure(string id, IIAPItem item, PurchaseFailureReason reason)
		{
			// The message ends with the reason's enum name, for example "Purchase of gems failed:
			// ITEM_UNAVAILABLE". Log prints it only in debug mode.
			string message = "Purchase of " + id + " failed: " + reason;
			Log(message);
			return new PurchaseFailedEvent(item, reason, message);
		}
		
		void Log(string message)
		{
			if(_debug)
				Console.WriteLine("[IAP] " + message);
		}
	}
}
