/*
 * Carries the item of a completed purchase, set at construction and exposed read-only.
 */
namespace WelbeVel.Billing
{
	public class PurchaseCompleteEvent
	{
		IIAPItem _iapItem;
		public IIAPItem IAPItem
		{
			get{return _iapItem;}
		}
		
		public PurchaseCompleteEvent(IIAPItem iapItem)
		{
			_iapItem = iapItem;
		}
	}
}
