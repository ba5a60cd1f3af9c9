/*
 * Answers whether each optional game feature is available by combining the localization spec
 * flags, the event active states held in EventDataBase and server-controlled switches. IsEanble is
 * the single entry point: it routes an eContentsType to one helper, and each helper only reads
 * shared singletons, so the answer can change between calls as that data is updated.
 */
using UnityEngine;

public class ContentsEnableController 
{
	// Content種別
	public enum eContentsType
	{
		HurdleMode = 0,	// ハードルモード
		GlobalRanking,	// プレイヤーランキング
		TradeCar,		// 中古車売買
		GrandPrix,		// グランプリ

		SendTire,		// タイヤ送信
		RequestPresent,	// プレゼントリクエスト
		SendPresent,	// プレゼント送信

		FriendInviteEvent, // 友達招待イベント
		DummyUserList,	// ダミーユーザリストボタン表示（ランキング画面内）

		MaxCount,
	};

	public static bool IsEanble( eContentsType etype )
	{
		// Starts true, so MaxCount or any value without a case below counts as enabled.
		bool b = true;
		switch( etype )
		{
			case eContentsType.HurdleMode:		b = _IsEnableHurdleMode();		break;
			case eContentsType.GlobalRanking:	b = _IsEnableGlobalRanking();	break;
			case eContentsType.TradeCar:		b = _IsEnableTradeCar();		break;
			case eContentsType.GrandPrix:		b = _IsEnableGrandPrix();		break;

			case eContentsType.SendTire:		b = _IsEnableSendTire();		break;
			case eContentsType.RequestPresent:	b = _IsEnableRequestPresent();	break;
			case eContentsType.SendPresent:		b = _IsEnableSendPresent();		break;

			case eContentsType.FriendInviteEvent:	b = _IsEnableInviteFriendEvent();	break;
			case eContentsType.DummyUserList:	b = _IsEnableDummyUserList();	break;
		}

		return b;
	}

	// ハードルモードは有効か？
	protected static bool _IsEnableHurdleMode()
	{
		// Hurdle mode and player ranking come straight from the spec flag, with no event check.
		return Glocalization.instance.spec.enableHurdleMode;
	}
	
	// プレイヤーランキングは有効か
	protected static bool _IsEnableGlobalRanking()
	{
		return Glocalization.instance.spec.enableGlobalRanking;
	}

	// 中古車売買イベントは有効か？
	protected static bool _IsEnableTradeCar()
	{
		// Both the spec flag and an active event are required; when the flag is off, the event
		// data is not read at all.
		if( !Glocalization.instance.spec.enableTradeCarEvent )
			return false;
		return EventDataBase.instance.tradeCarDataBase.isEventActive;
	}

	// グランプリ情報か？
	protected static bool _IsEnableGrandPrix()
	{
		if( !Glocalization.instance.spec.enableGrandPrix )
			return false;
		return EventDataBase.instance.grandPrixDataBase.isEventActive;
	}

	// タイヤ送信は有効か
	protected static bool _IsEnableSendTire()
	{
		// サーバ管理データを参照
		return EventDataBase.instance.serverControlDataBase.IsContentsActive( EventServerControlDataBase.eContentsName.SendTire );
	}

	// プレゼントリクエストは有効か
	protected static bool _IsEnableRequestPresent()
	{
		// サーバ管理データを参照
		return EventDataBase.instance.serverControlDataBase.IsContentsActive( EventServerControlDataBase.eContentsName.RequestPresent );
	}

	// プレゼント送信が有効か？
	protected static bool _IsEnableSendPresent()
	{
		// サーバ管理データを参照
		return EventDataBase.instance.serverControlDataBase.IsContentsActive( EventServerControlDataBase.eContentsName.SendPresent );
	}

	// 友達招待イベントは有効か？
	protected static bool _IsEnableInviteFriendEvent()
	{
		// Depends only on the spec flag and consults no event state, so the result equals
		// enableInviteFriendEvent.
		if( !Glocalization.instance.spec.enableInviteFriendEvent )
			return false;

		return true;
	}

	// ダミーユーザリストは有効か？
	protected static bool _IsEnableDummyUserList()
	{
		if( !Glocalization.instance.spec.enableDummyUser )
			return false;
		return true;
	}
}
