/*
 * Bundles the item, failure reason and message for a failed or cancelled purchase, all set once in
 * the constructor and exposed through read-only properties.
 */
namespace WelbeVel.Billing
{
	public class PurchaseFailedEvent
	{
		IIAPItem _iapItem;
		PurchaseFailureReason _reason;
		string _message;
		
		public IIAPItem IAPItem
		{
			get{return _iapItem;}
		}
		
		public PurchaseFailureReason Reason
		{
			get{return _reason;}
		}
		
		public string Message
		{
			get{return _message;}
		}
		
		public PurchaseFailedEvent(IIAPItem iapItem, PurchaseFailureReason reason, string message)
		{
			_iapItem = iapItem;
			_reason = reason;
			_message = message;
		}
	}
}
