/*
 * Lets a purchasable product carry a type string that selects one of the ProductType subclasses in
 * the same assembly, found by reflection. GetProductTypes reads each subclass's GetProductType
 * string and caches the list. Buy and InspectorView scan the subclasses again, create a fresh
 * instance of each, and forward the call to the first one whose string equals the stored
 * productType. After Buy, if disablesAds is set, ads are switched off and OnAdsDisabled is
 * announced.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.Linq;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;

namespace Alrenix.Module.IAP
{
[Serializable]
public class ProductType {

	[SerializeField]
	string productType;
	[SerializeField]
	int rewardInt;
	[SerializeField]
	public int amount;

	/// <summary>
	/// Filled on the first GetProductTypes call and returned unchanged after that.
	/// </summary>
	static string[] productTypesCache;

	/// <summary>
	/// Reflection results from the last Buy call, kept apart from the insp_ fields that
	/// InspectorView uses.
	/// </summary>
	MethodInfo method;
	object instance;
	PropertyInfo property;
	object[] parametersArray;

	MethodInfo insp_method;
	object insp_instance;
	PropertyInfo insp_property;
	object[] inspectorParametersArray;

	/// <summary>
	/// Defaults to true, so a purchase turns ads off unless this flag is cleared.
	/// </summary>
	[SerializeField]
	bool disablesAds = true;

	string value = string.Empty;
	string insp_value = string.Empty;

	public virtual int GetAmount()
	{
		return amount;
	}

	public ProductType()
	{
	}

	public string Get()
	{
		return productType;
	}

	public string ProductTypeString
	{
		set
		{
			productType = value;
		}
		get
		{
			return productType;
		}
	}

	public int ProductTypeInt
	{
		set
		{
			rewardInt = value;
		}
		get
		{
			return rewardInt;
		}
	}

	public int Amount
	{
		set
		{
			amount = value;
		}
		get
		{
			// Goes through virtual GetAmount so a subclass can change the reported amount;
			// ProductCurrency returns the same field.
			return GetAmount();
		}
	}

	public bool DisableAds
	{
		set
		{
			disablesAds = value;
		}
		get
		{
			return disablesAds;
		}
	}

	public static string[] GetProductTypes()
	{
		//Query The classes through reflection for their Get() methods to retrieve the 
		//NON SERIALIZED values that need to be displayed as drop down options
		if(productTypesCache == null)
		{
			Type[] reflectionGetProductTypeArray = typeof (ProductType).Assembly.GetTypes ();

			var reflectionGetProductTypeArrayQuery = 
				from type in reflectionGetProductTypeArray
					where type.IsSubclassOf(typeof(ProductType))
					select type;


			// Count() runs the query once to size the array, and the foreach runs it again to fill
			// it.
			int size = reflectionGetProductTypeArrayQuery.Count();

			string[] productTypes = new string[size];

			int arrayIndex = 0;

			foreach(var type in reflectionGetProductTypeArrayQuery)
			{
				PropertyInfo mPropertyInfo = type.GetProperty("GetProductType");

				// Activator.CreateInstance needs a public parameterless constructor, which each
				// subclass shown declares.
				object instance = Activator.CreateInstance(type);

				string value = mPropertyInfo.GetValue (instance, null).ToString ();
				productTypes [arrayIndex++] = value;
			}

			productTypesCache = productTypes;

			return productTypes;
		} 
		else
		{
			return productTypesCache; 
		}
	}

	/// <summary>
	/// Each subclass overrides this with the string that Buy and InspectorView compare with
	/// productType; the base value never reaches the list, because only subclasses are scanned.
	/// </summary>
	public virtual string GetProductType { get { return "N/A"; } }
	
	public virtual void Buy(int index, Product product)
	{
		Type[] reflectionGetProductTypeArray = typeof (ProductType).Assembly.GetTypes ();


		var reflectionGetProductTypeArrayQuery = 
			from type in reflectionGetProductTypeArray
			where type.IsSubclassOf(typeof(ProductType))
			select type;

		foreach(var type in reflectionGetProductTypeArrayQuery)
		{
			//Check to see if class is of the same type, if so call the methods

			property = type.GetProperty("GetProductType");

			instance = Activator.CreateInstance(type);

			value = property.GetValue (instance, null).ToString ();

			// Example: productType "Currency Pack" matches ProductCurrency, whose Buy is invoked
			// on the new instance. That instance's own fields are unset, so data must come from
			// the product argument, as ProductCurrency reads product.productType.amount.
			if(value.Equals(ProductTypeString))
			{
				parametersArray = new object[]{index, product};

				method = type.GetMethod("Buy");
				method.Invoke(instance, parametersArray);

				break;
			}
		}
		// Runs whether or not a subclass matched, and reads this object's flag rather than the
		// subclass instance's.
		if(disablesAds)
		{
			Ads._.adsEnabled = false;
			SingletonClass<GameEventManager>.Instance.Notify("OnAdsDisabled", new GameEventArgs());
		}
	}

	public virtual void InspectorView(Product product)
	{
		Type[] reflectionGetProductTypeArray = typeof (ProductType).Assembly.GetTypes ();


		var reflectionGetProductTypeArrayQuery = 
			from type in reflectionGetProductTypeArray
			where type.IsSubclassOf(typeof(ProductType))
			select type;

		foreach(var type in reflectionGetProductTypeArrayQuery)
		{
			//Check to see if class is of the same type, if so call the methods

			insp_property = type.GetProperty("GetProductType");

			insp_instance = Activator.CreateInstance(type);

			insp_value = insp_property.GetValue (insp_instance, null).ToString ();

			//Find the ProductType that is currently used
			if(insp_value.Equals(ProductTypeString))
			{
				insp_method = type.GetMethod("InspectorView");

				inspectorParametersArray = new object[]{product};

				insp_method.Invoke(insp_instance, inspectorParametersArray);

				break;
			}
		}
	}
}

public class ProductCurrency : ProductType
{
	public ProductCurrency() : base()
	{
	}
	
	public override int GetAmount()
	{
		return amount;
	}
	
	public override string GetProductType { get { return "Currency Pack"; } }


	/// <summary>
	/// Rewards the amount from the ProductType on the passed product, then reports the purchase
	/// with its index.
	/// </summary>
	public override void Buy(int index, Product product)
	{
		SingletonClass<GameEventManager>.Instance.Notify("RewardTotalCurrency", new GameEventArgs(product.productType.amount));
		SingletonClass<GameEventManager>.Instance.Notify("OnProductPurchased", new GameEventArgs(index, product));
	}
}

public class ProductDoubleValue : ProductType
{
	public ProductDoubleValue() : base()
	{
	}

	public override string GetProductType { get { return "Double Value"; } }

	public override void Buy(int index, Product product)
	{
		SingletonClass<GameEventManager>.Instance.Notify("OnProductPurchased", new GameEventArgs(index, product));
	}
}
}
