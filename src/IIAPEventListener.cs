using System;

namespace WelbeVel.Billing
{
	
	/// <summary>
	/// Interface implemented in order to listen to IAP events.
	/// </summary>
	public interface IIAPEventListener
	{		
		/*
		 * Events
		 */
		event Action<IAPState> OnIAPReady;
		/// <summary>
		/// Each event matches a method below. This bool is the same success flag that
		/// TransactionsRestored receives.
		/// </summary>
		event Action<bool> OnTransactionRestored;
		/// <summary>
		/// Refunds carry only the item, with no reason or message.
		/// </summary>
		event Action<IIAPItem> OnPurchaseRefunded;
		event Action<PurchaseFailedEvent> OnPurchaseFailed;
		/// <summary>
		/// Cancellation reuses the failure event type, so handlers still get a reason and a
		/// message.
		/// </summary>
		event Action<PurchaseFailedEvent> OnPurchaseCancelled;
		event Action<PurchaseCompleteEvent> OnPurchaseComplete;
		/// <summary>
		/// A deferred item is not yet purchased. It needs explicit user action before it can
		/// complete.
		/// </summary>
		event Action<IIAPItem> OnPurchaseDeferred;
		
		/// <summary>
		/// Called when IAP is initialized
		/// </summary>
		/// <param name='state'>
		/// The state of the IAP subsystem, SUCCESS, if we get all the items requested, SUCCESS_WITH_ERRORS when some occurred, or CRITICAL_ERROR
		/// </param>
		void IAPReady(IAPState state);
		
		/// <summary>
		/// Called when restoration of previous transactions are complete
		/// </summary>
		/// <param name='success'>
		/// Whether or not the restoration was successful
		/// </param>
		void TransactionsRestored(bool success);
		
		/// <summary>
		/// Called when purchase has been refunded
		/// </summary>
		/// <param name='iapItem'>
		/// The item that was refunded
		/// </param>
		void Refund(IIAPItem iapItem);
		
		/// <summary>
		/// Called when purchase has been completed
		/// </summary>
		/// <param name='e'>
		/// An event containing the data of the item that was successfully purchased
		/// </param>
		void Purchased(PurchaseCompleteEvent e);
		
		/// <summary>
		/// Called when a purchase has been deferred indefinitely (requires explicit user action to complete)
		/// </summary>
		/// <param name='item'>
		/// The item that was deferred.
		/// </param>
		void Deferred(IIAPItem item);
		
		/// <summary>
		/// Called when a purchase fails.
		/// </summary>
		/// <param name='e'>
		/// An error event containing error code and data of the item attempting to be purchased
		/// </param>
		void Failed(PurchaseFailedEvent e);
		
		/// <summary>
		/// Called when a purchase was cancelled.
		/// </summary>
		/// <param name='e'>
		/// An error event containing error code and data of the item attempting to be purchased
		/// </param>
		void Cancelled(PurchaseFailedEvent e);
	}
}
