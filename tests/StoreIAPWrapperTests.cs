/*
 * Tests the wrapper against a BillingStore with two products and a listener whose handlers append
 * one text line per event to a shared list, so most tests assert the exact order of callbacks.
 * xUnit builds a fresh instance for each test, so the store, wrapper, list and both items start
 * over each time. Tests switch the store's availability and its default Unpaid answer to reach
 * each branch.
 */
using System.Collections.Generic;
using WelbeVel.Billing;
using Xunit;

public class StoreIAPWrapperTests
{
	BillingStore _store = new BillingStore();
	IAPEventListener _listener = new IAPEventListener();
	StoreIAPWrapper _wrapper;
	List<string> _events = new List<string>();
	IAPItem _coins = new IAPItem("coins", PurchaseType.Consumable);
	IAPItem _noAds = new IAPItem("no_ads", PurchaseType.NonConsumable);
	
	public StoreIAPWrapperTests()
	{
		_store.AddProduct("coins", "Coins", "100 coins", "$0.99");
		_store.AddProduct("no_ads", "No Ads", "Removes ads", "$2.99");
		_wrapper = new StoreIAPWrapper(_store);
		_listener.OnIAPReady += s => _events.Add("ready " + s);
		_listener.OnTransactionRestored += ok => _events.Add("restored " + ok);
		_listener.OnPurchaseRefunded += i => _events.Add("refunded " + i.ID);
		_listener.OnPurchaseComplete += e => _events.Add("completed " + e.IAPItem.ID);
		_listener.OnPurchaseDeferred += i => _events.Add("deferred " + i.ID);
		// Failures are recorded by message and cancellations by reason, so the expected lists mix
		// both formats.
		_listener.OnPurchaseFailed += e => _events.Add(e.Message);
		_listener.OnPurchaseCancelled += e => _events.Add("cancelled " + e.Reason);
	}
	
	void Instantiate()
	{
		// Both items exist in the store, so this reports SUCCESS.
		_wrapper.Instantiate(_listener, _coins, _noAds);
	}
	
	[Fact]
	public void InstantiateListsTheStoresItemsByTypeAndReportsItsState()
	{
		IAPItem vip = new IAPItem("vip", PurchaseType.Subscription);
		_store.AddProduct("vip", "VIP", "Monthly", "$4.99");
		_wrapper.Instantiate(_listener, _coins, _noAds, vip);
		Assert.Equal(new IIAPItem[]{_coins, _noAds, vip}, _wrapper.AllPurchasableItems);
		Assert.Equal(new IIAPItem[]{_coins}, _wrapper.AllConsumablePurchasableItems);
		Assert.Equal(new IIAPItem[]{_noAds}, _wrapper.AllNonConsumablePurchasableItems);
		Assert.Equal(new IIAPItem[]{vip}, _wrapper.AllSubscriptions);
		Assert.Equal("Removes ads $2.99", _noAds.Description + " " + _noAds.LocalizedPrice);
		Assert.Same(vip, _wrapper.GetIAPItemById("vip"));
		
		// gems is missing from the store, so this gives SUCCESS_WITH_ERRORS and IsInstantiated
		// stays true. With the store down below, nothing loads and the result is CRITICAL_ERROR.
		_wrapper.Instantiate(_listener, _coins, new IAPItem("gems", PurchaseType.Consumable));
		Assert.Null(_wrapper.GetIAPItemById("gems"));
		Assert.True(_wrapper.IsInstantiated);
		_store.Available = false;
		Instantiate();
		Assert.False(_wrapper.IsInstantiated);
		Assert.Empty(_wrapper.AllPurchasableItems);
		Assert.Equal(new[]{"ready SUCCESS", "ready SUCCESS_WITH_ERRORS", "ready CRITICAL_ERROR"}, _events);
	}
	
	[Fact]
	public void PurchaseReportsEachOutcome()
	{
		_store.Available = false;
		Instantiate();
		// The wrapper has not instantiated successfully yet, so this fails with BILLER_NOT_READY.
		_wrapper.InitiatePurchase("coins");
		_store.Available = true;
		Instantiate();
		_wrapper.InitiatePurchase("gems");
		// The store still answers Unpaid, so this fails with PAYMENT_DECLINED. Passing the item
		// instead of its ID takes the same path.
		_wrapper.InitiatePurchase(_coins);
		_store.Answer = StoreAnswer.Cancelled;
		_wrapper.InitiatePurchase("coins");
		_store.Answer = StoreAnswer.Deferred;
		_wrapper.InitiatePurchase("coins");
		_store.Answer = StoreAnswer.Paid;
		_wrapper.InitiatePurchase("coins");
		_store.Available = false;
		// With the wrapper instantiated but the store down, the last check reports
		// BILLING_UNAVAILABLE.
		_wrapper.InitiatePurchase("coins");
		Assert.Equal(new[]{
			"ready CRITICAL_ERROR", "Purchase of coins failed: BILLER_NOT_READY",
			"ready SUCCESS", "Purchase of gems failed: ITEM_UNAVAILABLE",
			"Purchase of coins failed: PAYMENT_DECLINED", "cancelled USER_CANCELLED",
			"deferred coins", "completed coins", "Purchase of coins failed: BILLING_UNAVAILABLE"}, _events);
	}
	
	[Fact]
	public void CountsPaidPurchasesAndRefusesToRebuyANonConsumable()
	{
		Instantiate();
		// The store answers Unpaid, so the count stays 0 and no_ads can still be bought.
		_wrapper.InitiatePurchase("no_ads");
		Assert.Equal(0, _wrapper.GetPurchaseCount("no_ads"));
		_store.Answer = StoreAnswer.Paid;
		_wrapper.InitiatePurchase("coins");
		_wrapper.InitiatePurchase("coins");
		_wrapper.InitiatePurchase("no_ads");
		// After the first paid no_ads purchase, this one is refused, leaving 1. Coins, a
		// consumable, reaches 2.
		_wrapper.InitiatePurchase(_noAds);
		Assert.Equal(2, _wrapper.GetPurchaseCount(_coins));
		Assert.Equal(1, _wrapper.GetPurchaseCount("no_ads"));
		Assert.Equal(0, _wrapper.GetPurchaseCount("gems"));
		Assert.Equal("Purchase of no_ads failed: CANNOT_REPURCHASE_NON_CONSUMABLE", _events[_events.Count - 1]);
	}
	
	[Fact]
	public void RestoreCountsOwnedItemsOnceOrFailsWithoutTheStore()
	{
		_store.Answer = StoreAnswer.Paid;
		// Buying on the store directly marks no_ads as owned without the wrapper counting it,
		// which is what restore picks up.
		_store.Buy("no_ads");
		Instantiate();
		_wrapper.RestoreTransactions();
		// The count is already 1, so this restore reports only restored True.
		_wrapper.RestoreTransactions();
		_store.Available = false;
		// With the store down, no items are checked and the restore reports False.
		_wrapper.RestoreTransactions();
		Assert.Equal(1, _wrapper.GetPurchaseCount("no_ads"));
		Assert.Equal(new[]{"ready SUCCESS", "completed no_ads", "restored True", "restored True", "restored False"}, _events);
	}
	
	[Fact]
	public void StoreRefundLowersTheCountAndReportsTheItem()
	{
		Instantiate();
		_store.Answer = StoreAnswer.Paid;
		_wrapper.InitiatePurchase("no_ads");
		// The refund raises OnRefund and drops the count to 0, so the non-consumable can be bought
		// again.
		_store.Refund("no_ads");
		_wrapper.InitiatePurchase("no_ads");
		Assert.Equal(1, _wrapper.GetPurchaseCount("no_ads"));
		Assert.Equal(new[]{"ready SUCCESS", "completed no_ads", "refunded no_ads", "completed no_ads"}, _events);
	}
	
	[Fact]
	public void DebitIsRefusedBeyondTheBalance()
	{
		Assert.Equal(0, _wrapper.GetCurrencyBalance("gold"));
		_wrapper.CreditBalance("gold", 10);
		// Debiting 15 from 10 is refused and leaves the balance at 10. Debiting 4 then leaves 6.
		Assert.False(_wrapper.DebitBalance("gold", 15));
		Assert.Equal(10, _wrapper.GetCurrencyBalance("gold"));
		Assert.True(_wrapper.DebitBalance("gold", 4));
		Assert.Equal(6, _wrapper.GetCurrencyBalance("gold"));
	}
}
