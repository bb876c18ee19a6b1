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
		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

		internal static void ClearHandlers()
		{
			DidFinishRequestForBillingProductsEvent = null;
			DidFinishProductPurchaseEvent = null;
			DidFinishRestoringPurchasesEvent = null;
		}

		// Test switch: when set, purchases are paid, verified and remembered (for RestorePurchases and
		// IsProductPurchased). Nothing in the game or play/ sets it.
		public static bool TestAnswersPaid;

		// What was paid, per player: the save folder stands for the device and its store account.
		static readonly Dictionary<string, List<string>> paid = new Dictionary<string, List<string>>();

		static List<string> paidProducts
		{
			get
			{
				string player = UnityEngine.Application.persistentDataPath;
				if (!paid.ContainsKey(player))
					paid[player] = new List<string>();
				return paid[player];
			}
		}

		public void RequestForBillingProducts(BillingProduct[] products)
		{
			DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
		}

		public void BuyProduct(BillingProduct product)
		{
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
			DidFinishProductPurchaseEvent?.Invoke(transaction);
		}

		public void RestorePurchases()
		{
			Console.WriteLine("[billing] restore: " + (paidProducts.Count == 0 ? "nothing to restore" : string.Join(", ", paidProducts)));
			DidFinishRestoringPurchasesEvent?.Invoke(paidProducts.Select(id => new BillingTransaction
			{
				ProductIdentifier = id,
				TransactionState = eBillingTransactionState.Restored,
				VerificationState = eBillingTransactionVerificationState.Verified,
			}).ToArray(), null);
		}

		public bool IsProductPurchased(BillingProduct product) => paidProducts.Contains(product.ProductIdentifier);
	}
}
