// Stand-in for the game server: driver paths (net.md table rows 30-34). characterNo is the
// client's driver index + 1.
using System;
using System.Text.Json.Nodes;

public partial class GameServer
{
	private void _RegisterDrivers()
	{
		_Route("/user/character/list", "characterReq", _CharacterList);
		_Route("/user/character/select", "characterReq", _SelectCharacter);
		_Route("/shop/character/buy", "shopReq", _BuyCharacter);
		_Route("/shop/character/random/buy", "shopReq", _BuyRandomCharacter);
		_Route("/user/character/random/select", "characterReq", _SelectRandomCharacter);
	}

	/// <summary>HTTP_GetCharacterList: characters[{characterNo (index + 1), isSelected, characterType}].</summary>
	private JsonObject _CharacterList(Request request)
	{
		JsonObject reply = _Ok();
		reply["characters"] = _ToArray(request.account.characters);
		return reply;
	}

	/// <summary>HTTP_SelectCharacter: std. An owned driver becomes the selected one.</summary>
	private JsonObject _SelectCharacter(Request request)
	{
		Character chosen = request.account.FindCharacter(request.GetInt("characterNo"));
		if (chosen == null)
		{
			return _Fail(ErrorNotFound);
		}
		foreach (Character character in request.account.characters)
		{
			character.isSelected = character == chosen;
		}
		return _Ok();
	}

	/// <summary>HTTP_BuyCharacter: missions i[], remainTrophyCnt l. Trophies from prices.characterTrophy; the bought driver is selected.</summary>
	private JsonObject _BuyCharacter(Request request)
	{
		Account account = request.account;
		int characterNo = request.GetInt("characterNo");
		if (characterNo < 1 || characterNo > Settings.prices.characterTrophy.Count)
		{
			return _Fail(ErrorNotFound);
		}
		if (account.FindCharacter(characterNo) != null)
		{
			return _Fail(ErrorAlreadyDone);
		}
		JsonObject refusal = _Pay(account, 0, Settings.prices.characterTrophy[characterNo - 1]);
		if (refusal != null)
		{
			return refusal;
		}
		Character character = new Character();
		character.characterNo = characterNo;
		account.characters.Add(character);
		account.characters.ForEach(x => x.isSelected = x == character);
		JsonObject reply = _Ok();
		reply["missions"] = new JsonArray();
		reply["remainTrophyCnt"] = (long)account.trophies;
		return reply;
	}

	/// <summary>
	/// NetRecive.BuyRandomDriver (no caller): characterNo i (index + 1), remainGoldAmt l,
	/// rebuyGoldAmt l. A random driver for randomCharacterGold, or randomCharacterRebuyGold on retry.
	/// </summary>
	private JsonObject _BuyRandomCharacter(Request request)
	{
		Account account = request.account;
		if (Settings.prices.characterTrophy.Count == 0)
		{
			return _Fail(ErrorNotFound);
		}
		JsonObject refusal = _Pay(account, request.GetBool("retry") ? Settings.prices.randomCharacterRebuyGold : Settings.prices.randomCharacterGold, 0);
		if (refusal != null)
		{
			return refusal;
		}
		account.randomCharacterNo = 1 + Random.Shared.Next(Settings.prices.characterTrophy.Count);
		JsonObject reply = _Ok();
		reply["characterNo"] = account.randomCharacterNo;
		reply["remainGoldAmt"] = account.gold;
		reply["rebuyGoldAmt"] = Settings.prices.randomCharacterRebuyGold;
		return reply;
	}

	/// <summary>NetRecive.SelectRandomDriver (no caller): std. equip keeps the random driver, else drops it.</summary>
	private JsonObject _SelectRandomCharacter(Request request)
	{
		request.account.randomCharacterNo = request.GetBool("equip") ? request.GetInt("characterNo") : 0;
		return _Ok();
	}
}
