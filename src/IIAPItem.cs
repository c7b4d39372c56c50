/*
 * Item data for purchases: ID, name, description and localized price, read through getters and
 * assigned through separate setter methods.
 */
namespace WelbeVel.Billing
{
	/// <summary>
	/// IAP Item interface.
	/// </summary>
	public interface IIAPItem
	{
		string ID {get;}
		string Name {get;}
		string Description {get;}
		string LocalizedPrice {get;}
		void SetID(string id);
		void SetName(string name);
		void SetDescription(string description);
		void SetLocalizedPrice(string price);
	}
}
