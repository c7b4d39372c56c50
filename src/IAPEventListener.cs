/*
 * Turns each wrapper callback into a C# event, so any number of game handlers can subscribe
 * without implementing the interface. Every method raises its event with ?.Invoke, so a callback
 * with no subscribers is dropped without error.
 */
using System;

namespace WelbeVel.Billing
{
	/// <summary>
	/// Hands each IAP call on to its matching event, which the game subscribes to.
	/// </summary>
	public class IAPEventListener : IIAPEventListener
	{
		public event Action<IAPState> OnIAPReady;
		public event Action<bool> OnTransactionRestored;
		public event Action<IIAPItem> OnPurchaseRefunded;
		public event Action<PurchaseFailedEvent> OnPurchaseFailed;
		public event Action<PurchaseFailedEvent> OnPurchaseCancelled;
		public event Action<PurchaseCompleteEvent> OnPurchaseComplete;
		public event Action<IIAPItem> OnPurchaseDeferred;
		
		public void IAPReady(IAPState state)
		{
			OnIAPReady?.Invoke(state);
		}
		
		public void TransactionsRestored(bool success)
		{
			OnTransactionRestored?.Invoke(success);
		}
		
		public void Refund(IIAPItem iapItem)
		{
			OnPurchaseRefunded?.Invoke(iapItem);
		}
		
		public void Purchased(PurchaseCompleteEvent e)
		{
			OnPurchaseComplete?.Invoke(e);
		}
		
		public void Deferred(IIAPItem item)
		{
			OnPurchaseDeferred?.Invoke(item);
		}
		
		public void Failed(PurchaseFailedEvent e)
		{
			OnPurchaseFailed?.Invoke(e);
		}
		
		/// <summary>
		/// Cancellations carry the same PurchaseFailedEvent payload as failures, but they raise
		/// only OnPurchaseCancelled, so OnPurchaseFailed subscribers never see them.
		/// </summary>
		public void Cancelled(PurchaseFailedEvent e)
		{
			OnPurchaseCancelled?.Invoke(e);
		}
	}
}
