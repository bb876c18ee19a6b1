/*
 * Wraps the VoxelBusters billing plugin: fetches store products, starts purchases and restores,
 * and maps the plugin's callbacks back onto IAPManager's Product list by product identifier.
 * Fetched products live in a static dictionary keyed "0", "1" and so on, in listOfProducts order.
 * Their prices are cached in ES2 so a failed fetch can fall back to the last saved list. The
 * constructor subscribes the callbacks and starts a coroutine on IAPManager that keeps requesting
 * products until the dictionary has an entry. Verified purchases go to IAPManager.BoughtProduct,
 * and verified restores go to IAPManager.RestoredProduct.
 */
using System.Collections;
using System.Collections.Generic;
using Alrenix.Framework.Utility;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

namespace Alrenix.Module.IAP
{
	public class BillingManager  {

		/// <summary>
		/// Static, so every instance shares it; keys are string positions, not store identifiers,
		/// so IAPManager.BuyProduct can address products by number.
		/// </summary>
		private static Dictionary<string, BillingProduct> products = new Dictionary<string, BillingProduct>();

		[HideInInspector] private readonly string UnLocalizedPrices = "unLocalizedPrices";
		/// <summary>
		/// Price strings in the same order as the products keys, saved under UnLocalizedPrices
		/// after each successful fetch.
		/// </summary>
		public List<string> prices = new List<string>();


		public BillingManager()
		{
			// Starts from the cached prices so they exist before the first store response arrives.
			if (ES2.Exists(UnLocalizedPrices))
			{
				prices = ES2.LoadList<string>(UnLocalizedPrices);
			}

			Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
			Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
			Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
			// BillingManager is not a MonoBehaviour, so the coroutine runs on the IAPManager
			// component.
			IAPManager.Instance.StartCoroutine(PeriodicRequestBillingProducts());
		}

		private void PrintTransaction(BillingTransaction _eachTransaction)
		{
			Debug.Log("Product Identifier = " + _eachTransaction.ProductIdentifier);
			Debug.Log("Transaction State = " + _eachTransaction.TransactionState);
			Debug.Log("Verification State = " + _eachTransaction.VerificationState);
			Debug.Log("Transaction Date[UTC] = " + _eachTransaction.TransactionDateUTC);
			Debug.Log("Transaction Date[Local] = " + _eachTransaction.TransactionDateLocal);
			Debug.Log("Transaction Identifier = " + _eachTransaction.TransactionIdentifier);
			Debug.Log("Transaction Receipt = " + _eachTransaction.TransactionReceipt);
			Debug.Log("Error = " + _eachTransaction.Error);
		}

		public void RequestBillingProducts()
		{
			NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
		}


		/// <summary>
		/// Stops only once OnDidFinishProductsRequest has added at least one product; if the store
		/// never returns a listed product, the request repeats every five seconds.
		/// </summary>
		private IEnumerator PeriodicRequestBillingProducts()
		{
			while (products.Keys.Count == 0)
			{
				RequestBillingProducts();
				yield return new WaitForSeconds(5.0f);
			}
			yield return 0f;
		}


		private void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
		{
			Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling entered!");


			// Every transaction is marked finished with its own verification state before any of
			// them is inspected.
			foreach (var _eachTransaction in _transactions)
			{
				_eachTransaction.OnCustomVerificationFinished(_eachTransaction.VerificationState);
			}

			if (_error == null)
			{

				Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling no errors!");

				Product p = null;
				BillingTransaction trans = null;


				Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling going through transactions");
				for (int i = 0; i < _transactions.Length; i++)
				{
					trans = _transactions[i];
					Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling checking transaction");
					if (trans.VerificationState == eBillingTransactionVerificationState.Verified)
					{
						Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling transaction success!");
						Ads.@_.adsEnabled = false;
						NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase successfully restored",
							string.Empty,
							"OK",
							null);
						// Every listOfProducts entry whose id equals the transaction's identifier
						// is restored, each with its own index j.
						for (int j = 0; j < IAPManager.Instance.listOfProducts.Length; j++)
						{
							p = IAPManager.Instance.listOfProducts[j];
							if (p.id == trans.ProductIdentifier)
							{
								Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling restored product!");
								IAPManager.Instance.RestoredProduct(p, j);
							}
						}
					}
					else if (trans.VerificationState == eBillingTransactionVerificationState.Failed)
					{
						Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling error!");
						Debug.Log("Error restoring1!" + trans.Error);
					}
					else
					{
						Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling errorwtf!");
						Debug.Log("Error wtf");
					}
				}
			}
			else
			{
				Debug.Log("IAPTEST OnDidFinishRestoringPurchasesBilling unknown error!" + _error);
				Debug.Log("Error restoring!" + _error);
			}

			// Products are requested again after every restore callback, whether or not it
			// reported an error.
			RequestBillingProducts();
		}

		private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
		{
			// On error the existing products dictionary is kept and prices are reloaded from the
			// cache.
			if (_error != null)
			{
				if (ES2.Exists(UnLocalizedPrices))
				{
					prices = ES2.LoadList<string>(UnLocalizedPrices);
				}
				return;
			}

			prices.Clear();
			products.Clear();
			int productIndex = 0;

			// Slot j holds the store product whose identifier matches listOfProducts[j], so the
			// result follows listOfProducts order rather than the store's. If the store lists an
			// identifier twice, the later entry wins.
			BillingProduct[] tempProductsList = new BillingProduct[IAPManager.Instance.listOfProducts.Length];

			Product p = null;
			foreach (BillingProduct bp in _regProductsList)
			{
				for (int j = 0; j < IAPManager.Instance.listOfProducts.Length; j++)
				{
					p = IAPManager.Instance.listOfProducts[j];
					if (bp.ProductIdentifier == p.id)
					{
						tempProductsList[j] = bp;
					}
				}
			}

			// Empty slots are skipped without using up a key. With three products and no store
			// entry for the middle one, keys "0" and "1" map to the first and third, and prices
			// gets two entries.
			foreach (BillingProduct bp in tempProductsList)
			{
				if (bp == null)
				{
					continue;
				}

				prices.Add(bp.Price.ToString());

				products.Add(productIndex.ToString(), bp);
				productIndex++;
			}

			ES2.Save(prices, UnLocalizedPrices);
		}

		public void RestoreCompletedTransactions()
		{
			NPBinding.Billing.RestorePurchases();
		}

		public void BuyItem(BillingProduct _product)
		{
			// An already owned product is not bought again; once a purchase starts, products are
			// requested again to refresh their state.
			if (NPBinding.Billing.IsProductPurchased(_product))
			{
				return;
			}

			NPBinding.Billing.BuyProduct(_product);
			NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
		}

		public void BuyItem(string _productID)
		{
			// The key is an index string built by IAPManager.BuyProduct; an absent key throws
			// KeyNotFoundException from the dictionary.
			BillingProduct tempProduct = products[_productID];
			NPBinding.Billing.BuyProduct(tempProduct);
		}

		private void OnDidFinishTransaction(BillingTransaction _transaction)
		{
			Debug.Log("IAPTEST OnDidFinishTransactionBilling entered!");

			if (_transaction != null)
			{
				Debug.Log("IAPTEST OnDidFinishTransactionBilling pass 1!");

				if (_transaction.VerificationState == eBillingTransactionVerificationState.Verified)
				{
					Debug.Log("IAPTEST OnDidFinishTransactionBilling pass 2!");

					// Only verified transactions in the Purchased state reach the products; others
					// end here without OnCustomVerificationFinished being called.
					if (_transaction.TransactionState == eBillingTransactionState.Purchased)
					{
						Debug.Log("IAPTEST OnDidFinishTransactionBilling pass 3 success!");

						Ads.@_.adsEnabled = false;

						Product p = null;
						// Each matching listOfProducts entry is bought with its list index, which
						// reaches Product.Buy.
						for (int i = 0; i < IAPManager.Instance.listOfProducts.Length; i++)
						{
							p = IAPManager.Instance.listOfProducts[i];
							if (p.id == _transaction.ProductIdentifier)
							{
								IAPManager.Instance.BoughtProduct(p, i);
							}
						}
						_transaction.OnCustomVerificationFinished(_transaction.VerificationState);
					}
				}
			}
		}
	}
}
