/*
 * Extends the shared prefs layer with game-specific keys, each stored under its eType name. The
 * singleton is built lazily and, once on creation, checks that no extension key name equals an
 * eBaseType name.
 */
using UnityEngine;

/// <summary>
/// ゲーム毎PlayerPrefs構造
/// </summary>
public class GamePrefs : GamePrefsCommon
{
	protected static GamePrefs ms_Instance = null;
	public static GamePrefs instance 
	{
		get
		{
			if( ms_Instance == null )
			{
				ms_Instance = new GamePrefs();
				ms_Instance.CheckVaildKey();
			}
			return ms_Instance;
		}
	}

	// ゲーム独自拡張項目キー
	protected enum eType
	{
		IsAllowPoneBook,		// 電話帳にアクセス権限を許可したか

		MaxCount,
	}

	// ユーザーのアドレス帳アクセス権限の許可取得
	public bool isAllowAccessPoneBook
	{
		get
		{
			// Reads false until a value has been stored under this key.
			return NNPrefsUtil.GetBoolean( eType.IsAllowPoneBook.ToString(), false );
		}

		set
		{			
			NNPrefsUtil.SetBoolean( eType.IsAllowPoneBook.ToString(), value );
		}
	}

	// 不正な拡張キー検索
	protected void CheckVaildKey()
	{
		// ベースで定義されている文字列とぶつかってないか
		for( int i = 0; i < (int)eBaseType.MaxCount; ++i )
		{
			eBaseType checkType = (eBaseType)i;
			for( int e = 0; e < (int)eType.MaxCount; ++e )
			{
				eType ex = (eType)e;
				// A clash is only logged; the two keys would then share the same stored name.
				if( checkType.ToString() == ex.ToString() )
				{
					string err = string.Format( "GamePrefsKey clash : base key[ {0} ] expend key [ {1} ]", checkType.ToString(), ex.ToString() );
					Debug.LogError( err );
				}
			}
		}
	}

	// 全キーを削除します
	protected void RemoveAllKey()
	{
		for( int i = 0; i < (int)eBaseType.MaxCount; ++i )
		{
			eBaseType baseKey = (eBaseType)i;
			// Deletes by enum name, so every base and extension key is removed whether or not it
			// was set.
			PlayerPrefs.DeleteKey( baseKey.ToString() );
		}

		for( int i = 0; i < (int)eType.MaxCount; ++i )
		{
			eType expendKey = (eType)i;
			PlayerPrefs.DeleteKey( expendKey.ToString() );
		}
	}

}
