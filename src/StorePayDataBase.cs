/*
 * Lazily created singleton catalog of store items keyed by item name, filled on first access by
 * StorePayDataBaseBuilder. It also finds items by code and converts item codes and currencies to
 * and from their string forms. It also holds the selected currency type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StorePayDataBase
{
	public enum eItemCode
	{
		ShopItem_1,
		ShopItem_2,
		ShopItem_3,
		ShopItem_4,
		ShopItem_5,
		ShopItem_6,
		Event_NoneBuyUser,
		Event_BuyUserRebuy,
		MaxCount,
		Undefined
	}

	public enum ePriceCurrency
	{
		KRW,
		USD,
		JPY,
		RMB,
		MaxCount
	}

	private static StorePayDataBase ms_Instance = null;

	protected Dictionary<string, StorePayData> m_DataContainer = new Dictionary<string, StorePayData>();

public StorePayData GetDataByItemCode(eItemCode _eCode)
{
	// Linear scan that returns the first item with this code, or null if none has it.
	foreach (KeyValuePair<string, StorePayData> keyValuePair in this.m_DataContainer)
	{
		if (keyValuePair.Value.itemCode == _eCode)
		{
			return keyValuePair.Value;
		}
	}
	return null;
}

		/// <summary>
		/// Starts as KRW, the first ePriceCurrency value, until set.
		/// </summary>
		private StorePayDataBase.ePriceCurrency m_PriceCurrencyType;

	public StorePayDataBase()
	{
	}

	public static string GetStrCodePriceCurrency(StorePayDataBase.ePriceCurrency _ePriceCurrency)
	{
		// USD, for example, gives "PriceCurrency_USD".
		string result = "PriceCurrency_" + _ePriceCurrency.ToString();
		return result;
	}

	public static StorePayDataBase.eItemCode ConvertItemCode(string value)
	{
		// The limit of 8 covers ShopItem_1 to ShopItem_6 and the two Event codes, so MaxCount and
		// Undefined never match. A name must match exactly; otherwise the method returns
		// Undefined.
		for (int i = 0; i < 8; i++)
		{
			StorePayDataBase.eItemCode eItemCode = (StorePayDataBase.eItemCode)i;
			if (eItemCode.ToString() == value)
			{
				return eItemCode;
			}
		}
		return StorePayDataBase.eItemCode.Undefined;
	}

	public static StorePayDataBase instance
	{
		get
		{
			if (StorePayDataBase.ms_Instance == null)
			{
				// ms_Instance is assigned before Build because Build hands the static instance,
				// not this, to the builder.
				StorePayDataBase.ms_Instance = new StorePayDataBase();
				StorePayDataBase.ms_Instance.Build();
			}
			return StorePayDataBase.ms_Instance;
		}
	}

	protected void Build()
	{
		StorePayDataBaseBuilder.Build(StorePayDataBase.ms_Instance);
	}

	public void AddData(StorePayData data)
	{
		// Item name is the unique key: a duplicate is dropped with a warning, and the first item
		// is kept.
		bool flag = this.m_DataContainer.ContainsKey(data.itemName);
		if (flag)
		{
			UnityEngine.Debug.LogWarning("failed same car index in container");
		}
		else
		{
			this.m_DataContainer.Add(data.itemName, data);
		}
	}

	public StorePayData GetData(string itemName)
	{
		// An unknown item name returns null.
		bool flag = !this.m_DataContainer.ContainsKey(itemName);
		StorePayData result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = this.m_DataContainer[itemName];
		}
		return result;
	}

	public StorePayDataBase.ePriceCurrency priceCurrencyType
	{
		get
		{
			return this.m_PriceCurrencyType;
		}
		set
		{
			this.m_PriceCurrencyType = value;
		}
	}
}
