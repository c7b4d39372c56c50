using System;

namespace WelbeVel.Billing
{
	/// <summary>
	/// Enum for the different types of items.
	/// </summary>
	public enum PurchaseType
	{
		/// <summary>
		/// Listed by AllConsumablePurchasableItems. AllPurchasableItems covers every type together.
		/// </summary>
		Consumable,
		/// <summary>
		/// Listed by AllNonConsumablePurchasableItems. Buying one again can fail with
		/// CANNOT_REPURCHASE_NON_CONSUMABLE.
		/// </summary>
		NonConsumable,
		/// <summary>
		/// Subscriptions have their own list, AllSubscriptions, kept apart from the
		/// non-consumables.
		/// </summary>
		Subscription
	}
	
	/// <summary>
	/// Enum containing available reasons for failures
	/// </summary>
	public enum PurchaseFailureReason{
		/// <summary>
		/// Carried in PurchaseFailedEvent.Reason for both failed and cancelled purchases, so
		/// handlers of either event should check it.
		/// </summary>
		BILLER_NOT_READY,
		BILLING_UNAVAILABLE,
		CANNOT_REPURCHASE_NON_CONSUMABLE,
		ITEM_UNAVAILABLE,
		SIGNATURE_INVALID,
		/// <summary>
		/// A choice the user made, not a store or payment fault.
		/// </summary>
		USER_CANCELLED,
		PAYMENT_DECLINED,
		/// <summary>
		/// Fallback when no listed reason applies. The event's Message is then the only further
		/// detail.
		/// </summary>
		UNKNOWN
	}

	/// <summary>
	/// IAP Wrapper interface.
	/// </summary>
	public interface IIAPWrapper
	{	
		/// <summary>
		/// Gets all purchasable items, regardless of the of type.
		/// </summary>
		/// <value>
		/// All purchasable items.
		/// </value>
		IIAPItem[] AllPurchasableItems {get;}
		
		/// <summary>
		/// Gets all consumable purchasable items.
		/// </summary>
		/// <value>
		/// All consumable purchasable items.
		/// </value>
		IIAPItem[] AllConsumablePurchasableItems {get;}
		
		/// <summary>
		/// Gets all others purchasable items.
		/// </summary>
		/// <value>
		/// All others purchasable items.
		/// </value>
		IIAPItem[] AllNonConsumablePurchasableItems {get;}
		
		/// <summary>
		/// Gets all subscriptions.
		/// </summary>
		/// <value>
		/// All subscriptions.
		/// </value>
		IIAPItem[] AllSubscriptions {get;}
		
		
		
		/// <summary>
		/// Gets a value indicating whether this instance is instantiated.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is instantiated; otherwise, <c>false</c>.
		/// </value>
		bool IsInstantiated {get;}
		
		/// <summary>
		/// Instantiate the specified args.
		/// Platform specific constructor function.
		/// </summary>
		/// <param name='args'>
		/// Arguments.
		/// </param>
		void Instantiate(params object[] args);
		
		/// <summary>
		/// Sets the debug mode.
		/// </summary>
		/// <param name='debug'>
		/// Debug.
		/// </param>
		void SetDebugMode(bool debug);
				
		/// <summary>
		/// Initiates the purchase.
		/// Platform specific purchase function.
		/// </summary>
		/// <param name='obj'>
		/// Object.
		/// </param>
		void InitiatePurchase(object obj);
		
		/// <summary>
		/// Restores the transactions.
		/// </summary>
		void RestoreTransactions();
		
		/// <summary>
		/// Gets the I A P item by identifier.
		/// </summary>
		/// <returns>
		/// The I A P item by identifier.
		/// </returns>
		/// <param name='obj'>
		/// Object.
		/// </param>
		IIAPItem GetIAPItemById(object obj);
		
		/// <summary>
		/// Gets the purchase count.
		/// </summary>
		/// <returns>
		/// The purchase count.
		/// </returns>
		/// <param name='obj'>
		/// Object.
		/// </param>
		int GetPurchaseCount(object obj);
		
		/// <summary>
		/// Gets the balance.
		/// </summary>
		/// <returns>
		/// The balance.
		/// </returns>
		/// <param name='currencyID'>
		/// Currency I.
		/// </param>
		decimal GetCurrencyBalance(string currencyID);
		
		/// <summary>
		/// Debits the balance.
		/// </summary>
		/// <param name='currencyID'>
		/// Currency I.
		/// </param>
		/// <param name='amount'>
		/// Amount.
		/// </param>
		bool DebitBalance(string currencyID, decimal amount);
		
		/// <summary>
		/// Credits the balance.
		/// </summary>
		/// <param name='currencyID'>
		/// Currency I.
		/// </param>
		/// <param name='amount'>
		/// Amount.
		/// </param>
		void CreditBalance(string currencyID, decimal amount);
	}
}
