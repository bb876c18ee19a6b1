/*
 * Passes a UI product number to IAPManager.BuyProduct, which buys by index key.
 */
using UnityEngine;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.IAP
{
	public class IAPButton : MonoBehaviour
	{
		public void DoIAP(int productNr) {
			IAPManager.Instance.BuyProduct(productNr);
		}
	}
}
