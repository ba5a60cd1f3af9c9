/*
 * Holds, for each roulette kind, the point cost and the items offered for roulette and trade. init
 * rebuilds everything from a server packet in two passes. The first creates one ProductGroup per
 * roulette type with its deduct point, and the second adds each product to the group of its own
 * roulette type. Each ProductGroup keeps its products both in a dictionary by product number and
 * in a list in arrival order, so they can be looked up by number or by position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// グローバルランキングガチャデータ
/// </summary>
public class GlobalRankingGotyaData
{
	//ガチャ・トレード時の必要ポイント数および交換アイテム情報を保持する。

	protected Dictionary<GlobalRankingDefine.eRouletteType, ProductGroup> m_productGroupList = new Dictionary<GlobalRankingDefine.eRouletteType, ProductGroup>();

	/// <summary>
	/// 商品グループデータを取得する
	/// </summary>
	/// <param name="eType"></param>
	/// <returns></returns>
	public ProductGroup GetGroupData( GlobalRankingDefine.eRouletteType eType )
	{
		// Null when the server sent no group for this type.
		ProductGroup group;
		m_productGroupList.TryGetValue( eType, out group );
		return group;
	}

	/// <summary>
	/// サーバからの情報初期化
	/// </summary>
	/// <param name="packet"></param>
	public void init( NetRecive.GlobalRankingGotyaInfo packet )
	{
		//ガチャ関係初期化
		m_productGroupList.Clear();
		// Groups must exist before products are added; a product whose roulette type has no group
		// in productTypeList makes the indexer in the second loop throw.
		for( int roop = 0;roop < packet.productTypeList.Length;roop++ )
		{
			//サーバから帰ってくるのは1から始まる数値なので調整しておく
			GlobalRankingDefine.eRouletteType eRouletteType = ( GlobalRankingDefine.eRouletteType )( packet.rouletteType( roop ) - 1 );
			ProductGroup pg = new ProductGroup();
			pg.m_deductPoint = packet.deductPoint( roop );
			// Add throws if two entries share a roulette type; after the shift, server value 1
			// maps to SpecialGotya, 2 to NormalGotya and 3 to Trade.
			m_productGroupList.Add( eRouletteType, pg );
		}
		for( int roop = 0;roop < packet.productList.Length;roop++ )
		{
			//サーバから帰ってくるのは1から始まる数値なので調整しておく
			GlobalRankingDefine.eRouletteType eRouletteType = ( GlobalRankingDefine.eRouletteType )( packet.productRouletteType( roop ) - 1 );
			Product p	= new Product();
			p.m_productNo		= packet.productNo( roop );
			p.m_productCount	= packet.remainProductCount( roop );
			p.m_productName		= packet.productName( roop );
			p.m_productImageUrl = packet.imgUrl(roop);
			p.m_productType		= packet.productType(roop);
			// AddProduct also throws on a product number that is already in that group.
			m_productGroupList[eRouletteType].AddProduct( p );
		}
	}

	/// <summary>
	/// 情報を全削除する
	/// </summary>
	protected void _ReleaseData()
	{
		foreach( ProductGroup group in m_productGroupList.Values )
		{
			group.ReleaseData();
		}
		m_productGroupList.Clear();
	}

	/// <summary>
	/// 商品グループクラス
	/// </summary>
	public class ProductGroup
	{
		protected Dictionary<int, Product> m_ProductList		= new Dictionary<int, Product>();
		protected List<Product>			   m_ProductIndexList	= new List<Product>();
		public int						   m_deductPoint;

		/// <summary>
		/// 商品の追加
		/// </summary>
		/// <param name="product"></param>
		public void AddProduct( Product product )
		{
			// Both collections are filled together, so a product's list position and its
			// dictionary entry refer to the same Product.
			m_ProductList		.Add( product.m_productNo , product );
			m_ProductIndexList	.Add( product );
		}

		/// <summary>
		/// 商品取得
		/// </summary>
		/// <param name="productNo"></param>
		/// <returns></returns>
		public Product GetProductByID( int productNo )
		{
			// Throws KeyNotFoundException for an unknown number; GetProductIndexByID returns -1
			// instead.
			return m_ProductList[productNo];
		}

		/// <summary>
		/// 商品取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Product GetProductByIndex( int index )
		{
			return m_ProductIndexList[index];
		}

		/// <summary>
		/// 商品番号から検索してインデックスを返す
		/// </summary>
		/// <param name="productNo"></param>
		/// <returns></returns>
		public int GetProductIndexByID( int productNo )
		{
			// Linear scan in arrival order that returns the first match.
			for( int i = m_ProductIndexList.Count,roop = 0;roop < i;roop++ )
			{
				if( m_ProductIndexList[roop].m_productNo == productNo )
				{
					return roop;
				}
			}
			return -1;
		}

		/// <summary>
		/// 情報を全削除する
		/// </summary>
		public void ReleaseData()
		{
			m_ProductList.Clear();
			m_ProductIndexList.Clear();
		}

		/// <summary>
		/// 商品の数
		/// </summary>
		/// <returns></returns>
		public int GetProductCount()
		{
			return m_ProductIndexList.Count;
		}

	}

	/// <summary>
	/// 商品クラス
	/// </summary>
	public class Product
	{ 
		public int		m_productNo;
		public int		m_productCount;
		public string	m_productName;
		public string	m_productImageUrl;
		public int		m_productType;


	}


}
