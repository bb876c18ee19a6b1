/*
 * Product asset that links a configured purchase to its store identifier and hands purchase
 * effects to its ProductType. For non-consumables it persists a purchased flag through ES2 under
 * the asset name plus "_IsPurchased". IAPManager calls SetProductIdentifier then LoadData on
 * awake, and Buy when the store confirms a purchase or restore.
 */
using System;
using UnityEngine;
using Alrenix.Framework.Events;
using VoxelBusters.NativePlugins;

namespace Alrenix.Module.IAP
{
	[CreateAssetMenu(fileName = "Product1", menuName = "Alrenix Template/Product")]
	public class Product : ScriptableObject
	{
		[SerializeField]
		public ProductType productType;

		public string pName;
		public string id;
		public string price;

		public bool isConsumable = false;
		public bool isPurchased = false;

		public Product() { }

		public Product(string name) { }

		public void LoadData()
		{
			if (!isConsumable)
			{
				// First run writes the inspector default; later runs overwrite the field with the
				// saved value.
				if (!ES2.Exists(this.name + "_IsPurchased"))
				{
					ES2.Save(isPurchased, this.name + "_IsPurchased");
				}
				else
				{
					isPurchased = ES2.Load<bool>(this.name + "_IsPurchased");
				}
			}
		}

		public string GetProductType()
		{
			return productType.ProductTypeString;
		}

		public void Buy(int index)
		{
			if (!isConsumable)
			{
				isPurchased = true;
				ES2.Save(isPurchased, this.name + "_IsPurchased");
			}

			productType.Buy(index, this);
		}

		public static string[] GetProductTypes()
		{
			return ProductType.GetProductTypes();
		}

		public void SetProductIdentifier()
		{
			pName = name;
			// Matches by asset name; if several entries match, the last one wins, and id stays
			// unchanged when none does.
			for (int i = 0; i < NPSettings.Billing.Products.Length; i++)
			{
				if (NPSettings.Billing.Products[i].Name.Equals(pName))
				{
					id = NPSettings.Billing.Products[i].ProductIdentifier;
				}
			}
		}

	}
}
