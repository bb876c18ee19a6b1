/*
 * Asset that holds a named collection of id and price pairs. GetPrice scans the pairs in order,
 * returns the first match and returns 0 when the id is absent.
 */
using UnityEngine;


namespace Alrenix.Framework.Inventory.Price
{
    public class PriceItem : ScriptableObject
    {
        public string CollectionName;

        public PriceObject[] PriceCollection;

        public int GetPrice(string identifier)
        {
            foreach(PriceObject price in PriceCollection)
            {
                if (price.id == identifier)
                {
                    return price.price;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Serializable so the pairs can be edited in the Inspector inside PriceItem.
    /// </summary>
    [System.Serializable]
    public class PriceObject
    {
        public string id;
        public int price;
    }
}
