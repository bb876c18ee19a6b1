/*
 * Holds one event-name constant for a product purchase notification.
 */
using Alrenix.Framework.Events;
using UnityEngine;

namespace Alrenix.Module.IAP
{
	public class ProductPurchaseTypeEvent
	{
		public const string onProductPurchased = "OnProductPurchased";
	}
}
