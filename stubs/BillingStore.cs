// Stand-in for the app store's billing service, which can't be had here and is not rebuilt.
// Products are set up by hand, as in the store's console, and every purchase is answered
// Unpaid unless a test's own code sets another Answer.
using System;
using System.Collections.Generic;

namespace WelbeVel.Billing
{
	/// <summary>
	/// The billing service's answer to a purchase.
	/// </summary>
	public enum StoreAnswer { Paid, Unpaid, Cancelled, Deferred }
	
	/// <summary>
	/// Stand-in for the app store's billing service.
	/// </summary>
	public class BillingStore
	{
		Dictionary<string, string[]> _products = new Dictionary<string, string[]>();
		HashSet<string> _owned = new HashSet<string>();
		bool _available = true;
		StoreAnswer _answer = StoreAnswer.Unpaid;
		
		public event Action<string> OnRefund;
		
		public bool Available
		{
			get{return _available;}
			set{_available = value;}
		}
		
		public StoreAnswer Answer
		{
			get{return _answer;}
			set{_answer = value;}
		}
		
		public IEnumerable<string> Owned
		{
			get{return _owned;}
		}
		
		public void AddProduct(string id, string name, string description, string localizedPrice)
		{
			_products[id] = new string[]{name, description, localizedPrice};
		}
		
		// name, description and localized price; null when the product is not set up
		public string[] GetProduct(string id)
		{
			string[] product;
			return _products.TryGetValue(id, out product) ? product : null;
		}
		
		public StoreAnswer Buy(string id)
		{
			if(_answer == StoreAnswer.Paid)
				_owned.Add(id);
			return _answer;
		}
		
		public void Refund(string id)
		{
			if(_owned.Remove(id))
				OnRefund?.Invoke(id);
		}
	}
}
