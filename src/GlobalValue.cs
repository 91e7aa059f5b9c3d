/*
 * Exposes PlayerPrefs keys as static properties so game code can read and write saved coins, flags
 * and host-supplied settings directly. It also holds shared in-memory state: the record array and
 * two timestamps. Each getter reads from storage on every access, so a value set elsewhere is seen
 * at once. Each timestamp works as a pair of calls: Read loads or seeds the DateTime field, and
 * Refresh writes the field back as text.
 */
using System;
using UnityEngine;

public class GlobalValue : MonoBehaviour
{
	private static string coin = "Coin";

	public static string apple = "apple";

	public static string sevenDayValue = "sevenDayValue";

	public static string videoAppear = "videoAppear";

	public static string uiTpyeAppear = "uiTpyeAppear";

	public static string commentAppear = "commentAppear";

	public static string getNoTest_BL = "getNoTest_BL";

	public static string budan = "budan";

	public static string getShowAdsLevel = "getShowAdsLevel";

	public static int[] TheRecordNumber;

	public static bool allSoundPlay;

	public static DateTime LastChoujiangTime;

	public static DateTime LastAutoOpenChoujiangTime;

	/// <summary>
	/// Uses the same "Coin" key that Service updates through literal PlayerPrefs calls.
	/// </summary>
	public static int Coin
	{
		get
		{
			return PlayerPrefs.GetInt(coin, 0);
		}
		set
		{
			PlayerPrefs.SetInt(coin, value);
		}
	}

	public static int SevenDayValue
	{
		get
		{
			return PlayerPrefs.GetInt(sevenDayValue, 0);
		}
		set
		{
			PlayerPrefs.SetInt(sevenDayValue, value);
		}
	}

	public static int VideoAppear
	{
		get
		{
			// The getter stores the default 0 when the key is absent, so HasKey reports true
			// afterward.
			if (!PlayerPrefs.HasKey(videoAppear))
			{
				PlayerPrefs.SetInt(videoAppear, 0);
			}
			return PlayerPrefs.GetInt(videoAppear, 0);
		}
		set
		{
			PlayerPrefs.SetInt(videoAppear, value);
		}
	}

	public static int UITpyeAppear
	{
		get
		{
			// Unlike its neighbours, a missing key defaults to 1, and that 1 is stored.
			if (!PlayerPrefs.HasKey(uiTpyeAppear))
			{
				PlayerPrefs.SetInt(uiTpyeAppear, 1);
			}
			return PlayerPrefs.GetInt(uiTpyeAppear, 1);
		}
		set
		{
			PlayerPrefs.SetInt(uiTpyeAppear, value);
		}
	}

	public static int CommentAppear
	{
		get
		{
			if (!PlayerPrefs.HasKey(commentAppear))
			{
				PlayerPrefs.SetInt(commentAppear, 0);
			}
			return PlayerPrefs.GetInt(commentAppear, 0);
		}
		set
		{
			PlayerPrefs.SetInt(commentAppear, value);
		}
	}

	public static bool AllSoundPlay
	{
		get
		{
			// Stored as 1 or 0 under a literal key; any stored value other than 1 reads as false.
			if (PlayerPrefs.GetInt("allSoundPlay", 0) == 1)
			{
				return true;
			}
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0);
		}
	}

	public static int GetNoTest_BL
	{
		get
		{
			// Defaults to 100 when the key is absent, without storing it.
			return PlayerPrefs.GetInt(getNoTest_BL, 100);
		}
		set
		{
			PlayerPrefs.SetInt(getNoTest_BL, value);
		}
	}

	public static int Budan
	{
		get
		{
			return PlayerPrefs.GetInt(budan, 0);
		}
		set
		{
			PlayerPrefs.SetInt(budan, value);
		}
	}

	public static int GetShowAdsLevel
	{
		get
		{
			return PlayerPrefs.GetInt(getShowAdsLevel, 0);
		}
		set
		{
			PlayerPrefs.SetInt(getShowAdsLevel, value);
		}
	}

	public static void ReadLastChoujiangTime()
	{
		string saved = PlayerPrefs.GetString("LastChoujiangTime");
		// A missing key returns the empty string, so on a first run the time is seeded to one day
		// ago and saved. A stored value that fails to parse leaves the field unchanged.
		if (saved == string.Empty)
		{
			LastChoujiangTime = DateTime.Now.AddDays(-1.0);
			RefreshLastChoujiangTime();
			return;
		}
		try
		{
			LastChoujiangTime = DateTime.Parse(saved);
		}
		catch (Exception)
		{
		}
	}

	public static void RefreshLastChoujiangTime()
	{
		// Written in the current culture's default format, which DateTime.Parse reads back under
		// the same culture, dropping fractions of a second.
		PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
	}

	public static void ReadLastAutoOpenChoujiangTime()
	{
		string saved = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
		if (saved == string.Empty)
		{
			LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1.0);
			RefreshLastAutoOpenChoujiangTime();
			return;
		}
		try
		{
			LastAutoOpenChoujiangTime = DateTime.Parse(saved);
		}
		catch (Exception)
		{
		}
	}

	public static void RefreshLastAutoOpenChoujiangTime()
	{
		PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
	}
}
