/*
 * Keeps a static registry of PriceItem collections and looks up prices by id. The registry lives
 * in a static field, so it persists for the application's lifetime and is shared by all callers.
 */
using UnityEngine;
using System.Collections.Generic;

using Alrenix.Framework.Inventory.Price;

namespace Alrenix.Framework.Inventory.Price
{
    public class PriceManager
    {
        private static List<PriceItem> PriceItems = new List<PriceItem>();

        public static void AddPriceItem (PriceItem item)
        {
            PriceItems.Add(item);
        }

        /// <summary>
        /// Returns the first match in insertion order. For example, if collections "Shop" and
        /// "Sale" both hold id "gem", GetPrice("gem") returns the Shop value and GetPrice("gem",
        /// "Sale") the Sale value. An id that is not found yields 0, which looks the same as a real
        /// price of 0.
        /// </summary>
        public static int GetPrice(string priceID, string collectionID = null)
        {
            if (collectionID != null)
            {
                for (int i = 0; i < PriceItems.Count; i++)
                {
                    // Several collections may share a name; each one is searched in turn until the
                    // id is found.
                    if (PriceItems[i].CollectionName == collectionID)
                    {
                        PriceObject[] pricelist = PriceItems[i].PriceCollection;

                        for (int j = 0; j < pricelist.Length; j++)
                        {
                            if (pricelist[j].id == priceID)
                            {
                                return pricelist[j].price;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < PriceItems.Count; i++)
                {
                    PriceObject[] pricelist = PriceItems[i].PriceCollection;

                    for (int j = 0; j < pricelist.Length; j++)
                    {
                        if (pricelist[j].id == priceID)
                        {
                            return pricelist[j].price;
                        }
                    }
                }
            }

            return 0;
        }

    }
}
