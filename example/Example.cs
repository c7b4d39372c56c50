/*
 * Sets up a store with two products, prints every listener event, and then drives the wrapper
 * through instantiation, two purchases, a restore and currency changes. The handlers and debug
 * mode are set before Instantiate because it logs missing products and raises the ready event
 * during the call.
 */
#:project ../src/Billing.csproj
// The host's part: set the store up, create the listener and the wrapper, and use them.
using System;
using WelbeVel.Billing;

BillingStore store = new BillingStore();
store.AddProduct("coins_100", "100 Coins", "A bag of coins", "$0.99");
store.AddProduct("remove_ads", "Remove Ads", "No more ads", "$2.99");

IAPEventListener listener = new IAPEventListener();
StoreIAPWrapper wrapper = new StoreIAPWrapper(store);
listener.OnIAPReady += state => Console.WriteLine("Ready: " + state);
listener.OnTransactionRestored += success => Console.WriteLine("Restored: " + success);
listener.OnPurchaseRefunded += item => Console.WriteLine("Refunded: " + item.ID);
listener.OnPurchaseComplete += e => Console.WriteLine("Purchased: " + e.IAPItem.ID);
listener.OnPurchaseDeferred += item => Console.WriteLine("Deferred: " + item.ID);
listener.OnPurchaseFailed += e => Console.WriteLine("Failed: " + e.Message);
listener.OnPurchaseCancelled += e => Console.WriteLine("Cancelled: " + e.Message);

wrapper.SetDebugMode(true);
// The store has no vip_monthly product, so only two of the three items load and the printed state
// is SUCCESS_WITH_ERRORS.
wrapper.Instantiate(listener,
	new IAPItem("coins_100", PurchaseType.Consumable),
	new IAPItem("remove_ads", PurchaseType.NonConsumable),
	new IAPItem("vip_monthly", PurchaseType.Subscription));
foreach(IIAPItem item in wrapper.AllPurchasableItems)
	Console.WriteLine("Item: " + item.ID + ", " + item.Name + ", " + item.Description + ", " + item.LocalizedPrice);

// The store answers Unpaid by default, so this prints a PAYMENT_DECLINED failure. gems_500 was
// never registered, so it fails with ITEM_UNAVAILABLE. The store owns nothing, so the restore
// prints only Restored: True.
wrapper.InitiatePurchase("remove_ads");
wrapper.InitiatePurchase("gems_500");
wrapper.RestoreTransactions();

wrapper.CreditBalance("gold", 50);
// 50 gold can't cover 80, so the first debit returns False and leaves 50. The second debit takes
// 30 and leaves 20.
Console.WriteLine("Debit 80 gold: " + wrapper.DebitBalance("gold", 80) + ", balance " + wrapper.GetCurrencyBalance("gold"));
Console.WriteLine("Debit 30 gold: " + wrapper.DebitBalance("gold", 30) + ", balance " + wrapper.GetCurrencyBalance("gold"));
