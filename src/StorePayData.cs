/*
 * Describes one purchasable store item: its item code, display name, trophy count and a price for
 * each currency. Init sets the identity fields, AddPriceData fills the price table, and GetPrice
 * reads from it.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class StorePayData
{
	public string itemName
	{
		get
		{
			return this.m_ItemName;
		}
	}

	public int trophyCount
	{
		get
		{
			return this.m_TrophyCount;
		}
	}

	public StorePayDataBase.eItemCode itemCode
	{
		get
		{
			return this.m_ItemCode;
		}
	}

	public void Init(StorePayDataBase.eItemCode _eItemCode, string _itemName, int _trophyCount)
	{
		this.m_ItemCode = _eItemCode;
		this.m_ItemName = _itemName;
		this.m_TrophyCount = _trophyCount;
	}

	public void AddPriceData(StorePayDataBase.ePriceCurrency ePriceCurrency, float price)
	{
		StorePayData.PriceData priceData = new StorePayData.PriceData();
		priceData.Init(ePriceCurrency, price);
		// Assigning through the indexer replaces any earlier price in the same currency.
		this.m_priceContainer[ePriceCurrency] = priceData;
	}

	public float GetPrice(StorePayDataBase.ePriceCurrency ePriceCurrency)
	{
		if (!this.m_priceContainer.ContainsKey(ePriceCurrency))
		{
			// A currency with no price returns 0, which looks the same as an item priced at 0.
			return 0f;
		}
		StorePayData.PriceData priceData = this.m_priceContainer[ePriceCurrency];
		return priceData.price;
	}

	protected StorePayDataBase.eItemCode m_ItemCode;

	protected string m_ItemName;

	protected int m_TrophyCount;

	/// <summary>
	/// Holds at most one PriceData per currency.
	/// </summary>
	private Dictionary<StorePayDataBase.ePriceCurrency, StorePayData.PriceData> m_priceContainer = new Dictionary<StorePayDataBase.ePriceCurrency, StorePayData.PriceData>();

	public class PriceData
	{
		public PriceData()
		{
		}

		public StorePayDataBase.ePriceCurrency priceCurrency
		{
			get
			{
				return this.m_ePriceCurrency;
			}
		}

		public float price
		{
			get
			{
				return this.m_Price;
			}
		}

		public void Init(StorePayDataBase.ePriceCurrency ePriceCurrency, float price)
		{
			this.m_ePriceCurrency = ePriceCurrency;
			this.m_Price = price;
		}

		private StorePayDataBase.ePriceCurrency m_ePriceCurrency;

		protected float m_Price;
	}
}
