/*
 * Holds an item's ID and purchase type from construction. Name, description and localized price
 * stay null until their setters run, which the wrapper does from the store's product record during
 * Instantiate.
 */
namespace WelbeVel.Billing
{
	/// <summary>
	/// An item the game sells. The wrapper fills its name, description and price from the store.
	/// </summary>
	public class IAPItem : IIAPItem
	{
		string _id;
		string _name;
		string _description;
		string _localizedPrice;
		PurchaseType _purchaseType;
		
		public string ID
		{
			get{return _id;}
		}
		
		public string Name
		{
			get{return _name;}
		}
		
		public string Description
		{
			get{return _description;}
		}
		
		public string LocalizedPrice
		{
			get{return _localizedPrice;}
		}
		
		public PurchaseType PurchaseType
		{
			get{return _purchaseType;}
		}
		
		public IAPItem(string id, PurchaseType purchaseType)
		{
			_id = id;
			_purchaseType = purchaseType;
		}
		
		/// <summary>
		/// The wrapper looks items up by comparing ID, so changing the ID of a registered item
		/// changes which ID finds it.
		/// </summary>
		public void SetID(string id)
		{
			_id = id;
		}
		
		public void SetName(string name)
		{
			_name = name;
		}
		
		public void SetDescription(string description)
		{
			_description = description;
		}
		
		public void SetLocalizedPrice(string price)
		{
			_localizedPrice = price;
		}
	}
}
