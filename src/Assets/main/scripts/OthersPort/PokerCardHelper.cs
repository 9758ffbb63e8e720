/*
 * Static helpers that decode an integer card code into a rank and a suit, then load the matching
 * image from Resources or return a rank label. Every method repeats the same decoding. Four blocks
 * of thirteen codes, 1–13, 17–29, 33–45 and 49–61, each offset by a multiple of 16, give ranks
 * 1–13 and a suit suffix used in the asset name. The ten methods form five pairs with identical
 * bodies.
 */
using UnityEngine;

public class PokerCardHelper
{
	public static Texture GetSPTextureByType(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		// Code 27 falls in 17–29, which gives rank 27 − 16 = 11 and suffix "_red", so the asset
		// loaded is "PokerBig/11_red".
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		// Codes outside the four blocks, such as 0, 14–16 or 62, leave rank 0 and return null
		// without loading anything.
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		// The rank is added to the path without padding, so code 49 loads "PokerBig/1_black".
		return Resources.Load("PokerBig/" + num + text, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Same decoding, but loads a Sprite from the "Poker" folder.
	/// </summary>
	public static Sprite GetSpriteSmall(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		return Resources.Load("Poker/" + num + text, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Same decoding, but loads a Texture from "Poker" instead of "PokerBig".
	/// </summary>
	public static Texture GetSPTexture(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		return Resources.Load("Poker/" + num + text, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Returns a rank label: 1 gives "A", 2–10 give their digits, and 11–13 give "J", "Q" and "K".
	/// For example, 50 gives 50 − 48 = 2, shown as "2".
	/// </summary>
	public static string GetValueByType(int typeValue)
	{
		string text = string.Empty;
		int num = 0;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
		}
		if (num == 1)
		{
			text = "A";
		}
		else if (num <= 10 && num > 1)
		{
			text = num.ToString();
		}
		else if (num == 11)
		{
			text = "J";
		}
		else if (num == 12)
		{
			text = "Q";
		}
		else if (num == 13)
		{
			text = "K";
		}
		// Codes outside the blocks leave rank 0 and return an empty string.
		return text;
	}

	/// <summary>
	/// Picks a suit sprite by block alone and ignores rank. A code outside the blocks still calls
	/// Resources.Load, with no name after "Color/".
	/// </summary>
	public static Sprite GetSPColor(int typeValue)
	{
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			text = "tips_sign_flush3";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			text = "tips_sign_flush";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			text = "tips_sign_flush4";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			text = "tips_sign_flush2";
		}
		return Resources.Load("Color/" + text, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Same body as GetSpriteSmall.
	/// </summary>
	public static Sprite GetSPSprteByType(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		return Resources.Load("Poker/" + num + text, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Same body as GetSPTexture.
	/// </summary>
	public static Texture GetSPTexture1(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		return Resources.Load("Poker/" + num + text, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Same body as GetSPTextureByType.
	/// </summary>
	public static Texture GetSPTexture3(int typeValue)
	{
		int num = 0;
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
			text = "_square";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
			text = "_red";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
			text = "_blossom";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
			text = "_black";
		}
		if (num == 0 || text.Length == 0)
		{
			return null;
		}
		return Resources.Load("PokerBig/" + num + text, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Same body as GetSPColor.
	/// </summary>
	public static Sprite GetSPColor1(int typeValue)
	{
		string text = string.Empty;
		if (typeValue >= 1 && typeValue <= 13)
		{
			text = "tips_sign_flush3";
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			text = "tips_sign_flush";
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			text = "tips_sign_flush4";
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			text = "tips_sign_flush2";
		}
		return Resources.Load("Color/" + text, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Same body as GetValueByType.
	/// </summary>
	public static string GetValueByType1(int typeValue)
	{
		string text = string.Empty;
		int num = 0;
		if (typeValue >= 1 && typeValue <= 13)
		{
			num = typeValue;
		}
		else if (typeValue >= 17 && typeValue <= 29)
		{
			num = typeValue - 16;
		}
		else if (typeValue >= 33 && typeValue <= 45)
		{
			num = typeValue - 32;
		}
		else if (typeValue >= 49 && typeValue <= 61)
		{
			num = typeValue - 48;
		}
		if (num == 1)
		{
			text = "A";
		}
		else if (num <= 10 && num > 1)
		{
			text = num.ToString();
		}
		else if (num == 11)
		{
			text = "J";
		}
		else if (num == 12)
		{
			text = "Q";
		}
		else if (num == 13)
		{
			text = "K";
		}
		return text;
	}
}
