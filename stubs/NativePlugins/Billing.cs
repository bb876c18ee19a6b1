// Stand-in for Voxel Busters Native Plugins' billing (VoxelBusters.NativePlugins): the store answers at once
// and UNPAID: no purchase goes through and nothing is restored. Only a test may set Billing.TestAnswersPaid.
// Like a real store, what was paid outlasts a restart (Host.Reset); the event handlers do not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
	[Serializable]
	public class BillingProduct
	{
		public string Name;
		public string ProductIdentifier;
		public float Price;
	}

	[Serializable]
	public class BillingSettings
	{
		public BillingProduct[] Products = new BillingProduct[0];
	}

	public enum eBillingTransactionState { Purchased, Restored, Failed }

	public enum eBillingTransactionVerificationState { NotChecked, Verified, Failed }

	public class BillingTransaction
	{
		public string ProductIdentifier;
		public eBillingTransactionState TransactionState;
		public eBillingTransactionVerificationState VerificationState;
		public DateTime TransactionDateUTC = DateTime.UtcNow;
		public DateTime TransactionDateLocal = DateTime.Now;
		public string TransactionIdentifier = Guid.NewGuid().ToString();
		public string TransactionReceipt = "";
		public string Error;

		public void OnCustomVerificationFinished(eBillingTransactionVerificationState state) => VerificationState = state;
	}

	public class Billing
	{
		static Action<BillingProduct[], string> productsRequested;
		static Action<BillingTransaction> purchaseFinished;
		static Action<BillingTransaction[], string> restoreFinished;

		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent
		{
			add { Session.Check(); productsRequested += value; }
			remove { productsRequested -= value; }
		}

		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent
		{
			add { Session.Check(); purchaseFinished += value; }
			remove { purchaseFinished -= value; }
		}

		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent
		{
			add { Session.Check(); restoreFinished += value; }
			remove { restoreFinished -= value; }
		}

		internal static void ClearHandlers()
		{
			productsRequested = null;
			purchaseFinished = null;
			restoreFinished = null;
		}

		// Test switch: when set, purchases are paid, verified and remembered (for RestorePurchases and
		// IsProductPurchased). Nothing in the game or play/ sets it.
		public static bool TestAnswersPaid;

		static readonly List<string> paidProducts = new List<string>();

		public void RequestForBillingProducts(BillingProduct[] products)
		{
			Session.Check();
			productsRequested?.Invoke(products, null);
		}

		public void BuyProduct(BillingProduct product)
		{
			Session.Check();
			Console.WriteLine("[billing] buy " + product.ProductIdentifier + (TestAnswersPaid ? ": paid" : ": not paid"));
			BillingTransaction transaction = new BillingTransaction { ProductIdentifier = product.ProductIdentifier };
			if (TestAnswersPaid)
			{
				if (!paidProducts.Contains(product.ProductIdentifier))
					paidProducts.Add(product.ProductIdentifier);
				transaction.TransactionState = eBillingTransactionState.Purchased;
				transaction.VerificationState = eBillingTransactionVerificationState.Verified;
			}
			else
			{
				transaction.TransactionState = eBillingTransactionState.Failed;
				transaction.VerificationState = eBillingTransactionVerificationState.Failed;
				transaction.Error = "The purchase was not paid.";
			}
			purchaseFinished?.Invoke(transaction);
		}

		public void RestorePurchases()
		{
			Session.Check();
			Console.WriteLine("[billing] restore: " + (paidProducts.Count == 0 ? "nothing to restore" : string.Join(", ", paidProducts)));
			restoreFinished?.Invoke(paidProducts.Select(id => new BillingTransaction
			{
				ProductIdentifier = id,
				TransactionState = eBillingTransactionState.Restored,
				VerificationState = eBillingTransactionVerificationState.Verified,
			}).ToArray(), null);
		}

		public bool IsProductPurchased(BillingProduct product) => paidProducts.Contains(product.ProductIdentifier);
	}
}
