/*
 * Registers its assigned price item with PriceManager when the component wakes, and answers price
 * lookups by asking that item for the identifier's price.
 */
using UnityEngine;
using Alrenix.Framework.Utility;

namespace Alrenix.Framework.Inventory.Price
{
    public class Price : MonoBehaviour
    {
        public PriceItem priceItem;

        int GetPrice(string identifier)
        {
            if (priceItem != null)
            {
                return priceItem.GetPrice(identifier);
            }
            // With no price item assigned, every identifier is priced at zero.
            return 0;
        }


        void Awake()
        {
            if (priceItem != null)
            {
                PriceManager.AddPriceItem(priceItem);
            }
        }
    }
}
