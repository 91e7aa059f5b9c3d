/*
 * Connects the game to the Android host activity. Call methods invoke named methods on the current
 * UnityPlayer activity, and Get methods parse string results into GlobalValue settings or rewards.
 * Pending requests are kept in the static order_num fields: each is set inside the outgoing call,
 * read when the result arrives, then reset to 99 so a repeated result grants nothing. Rewards go
 * straight to the "Coin" PlayerPrefs key and to GlobalValue.TheRecordNumber, which Awake must load
 * before any result indexes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Service : MonoBehaviour
{
	public static Service instance;

	/// <summary>
	/// Pending purchase, set by the CallPay methods or GetBudanCallback and read by GetPayCallback;
	/// 99 means none.
	/// </summary>
	private static int order_num = 99;

	/// <summary>
	/// Pending video reward id, read by GetVideoCallback.
	/// </summary>
	public static int order_num1 = 99;

	/// <summary>
	/// Pending comment reward id, read by GetCmCallback.
	/// </summary>
	public static int order_num2 = 99;

	public static int order_num3 = 99;

	/// <summary>
	/// When true, Awake skips the host queries, which need the Android activity.
	/// </summary>
	public static bool UnityEditor;

	private int _Coin;

	public GameObject Menu;

	private void Awake()
	{
		// Loads ten slots that default to 0 when nothing is saved; GetPayCallback writes slot 0
		// and GetCmCallback writes slot 6.
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
		Time.timeScale = 1f;
		if (!UnityEditor)
		{
			CallVideoAppeared();
			CallCommentAppeared();
		}
	}

	public void CallShowPhoneShake(int num)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Phone_Vibrator", order_num3 = num);
	}

	public void CallPay1(int index)
	{
		// The assignment inside the argument list records the pending order and also passes that
		// same number, here 1, to SDKPay.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 1);
	}

	public void CallPay2(int index)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 2);
	}

	public void CallPay3(int index)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 3);
	}

	public void CallPay4(int index)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 4);
	}

	public void CallPay5(int index)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 5);
	}

	public void CallPay9(int index)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("SDKPay", index, order_num = 9);
	}

	public void GetPayCallback(string str)
	{
		// bool.Parse accepts true or false in any case and throws on other text, so a malformed
		// result stops before any reward.
		if (!bool.Parse(str))
		{
			return;
		}
		if (order_num == 1)
		{
			// Order 1 adds 500 coins, marks slot 0 and saves the array, then hides the first shop
			// buy button. That path must exist under Canvas, or Find returns null and the chain
			// throws.
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
			PlayerPrefs.SetInt("Coin", _Coin);
			GlobalValue.TheRecordNumber[0] = 1;
			PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
		}
		else if (order_num == 2)
		{
			// Orders 2 to 5 only add coins: 1000, 5000, 10000 and 20000. Order 9 matches no branch
			// and only clears the pending order.
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
			PlayerPrefs.SetInt("Coin", _Coin);
		}
		else if (order_num == 3)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
			PlayerPrefs.SetInt("Coin", _Coin);
		}
		else if (order_num == 4)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
			PlayerPrefs.SetInt("Coin", _Coin);
		}
		else if (order_num == 5)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
			PlayerPrefs.SetInt("Coin", _Coin);
		}
		// Cleared so a repeated callback grants nothing.
		order_num = 99;
	}

	public void CallInMenu()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("in_Maps_Screen");
	}

	public void CallInGame()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("in_Game_Screen");
	}

	public void CallVideo(int num)
	{
		// Records which reward this video is for, for GetVideoCallback to read.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Inter_Video_Ad", order_num1 = num);
	}

	public void GetVideoCallback(string str)
	{
		if (bool.Parse(str))
		{
			// Ids 1 and 5 to 7 grant 5, 10, 15 or 20 keys through PopGetKey, at once, because
			// PlayDelegateRewardVideo calls back immediately. Ids 2 and 3 trigger Playing
			// abilities, and ids 4 and 8 add keys directly.
			if (order_num1 == 1)
			{
				print(order_num1);
				AdsControl.Instance.PlayDelegateRewardVideo(delegate
				{
					PopGetKey.instance.Reward_Complete(5);
				});
			}
			else if (order_num1 == 2)
			{
				print(order_num1);
				Playing.instance.V1Use();
			}
			else if (order_num1 == 3)
			{
				print(order_num1);
				Playing.instance.V2Use();
			}
			else if (order_num1 == 4)
			{
				// Adds Ad_Keys to both Game_Key_Total and Game_Key_Total_No_Change, e.g. 3 ad keys
				// on 20 held saves 23. It then reports the second total to achievements and
				// refreshes the menu.
				int addKeys = GameInformation.instance.Ad_Keys + GameInformation.instance.Game_Key_Total;
				GameInformation.instance.Save_Key_Total(addKeys);
				GameInformation.instance.Save_Key_Total_No_Change(GameInformation.instance.Game_Key_Total_No_Change + GameInformation.instance.Ad_Keys);
				Global.instance.Achievement_Keys(GameInformation.instance.Game_Key_Total_No_Change);
				Menu.GetComponent<Main>().Update_Information();
			}
			if (order_num1 == 5)
			{
				print(10);
				AdsControl.Instance.PlayDelegateRewardVideo(delegate
				{
					PopGetKey.instance.Reward_Complete(10);
				});
			}
			if (order_num1 == 6)
			{
				print(15);
				AdsControl.Instance.PlayDelegateRewardVideo(delegate
				{
					PopGetKey.instance.Reward_Complete(15);
				});
			}
			if (order_num1 == 7)
			{
				print(20);
				AdsControl.Instance.PlayDelegateRewardVideo(delegate
				{
					PopGetKey.instance.Reward_Complete(20);
				});
			}
			else if (order_num1 == 8)
			{
				// Same as id 4, but with a fixed 10 keys.
				int addKeys = 10 + GameInformation.instance.Game_Key_Total;
				GameInformation.instance.Save_Key_Total(addKeys);
				GameInformation.instance.Save_Key_Total_No_Change(GameInformation.instance.Game_Key_Total_No_Change + 10);
				Global.instance.Achievement_Keys(GameInformation.instance.Game_Key_Total_No_Change);
				Menu.GetComponent<Main>().Update_Information();
			}
			order_num1 = 99;
		}
	}

	public void CallComment(int num)
	{
		// Records the comment reward id for GetCmCallback.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Cm_Dialog", order_num2 = num);
	}

	public void GetCmCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (order_num2 == 1)
			{
				_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
				PlayerPrefs.SetInt("Coin", _Coin);
			}
			else if (order_num2 == 2)
			{
				GlobalValue.TheRecordNumber[6] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			}
			order_num2 = 99;
			// After a successful comment, asks the host again whether the comment button should
			// show.
			CallCommentAppeared();
		}
	}

	public void CallVideoAppeared()
	{
		print("CallVideoAppeared");
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Video_Button");
	}

	public void GetValueOfVideoCallback(string str)
	{
		// int.Parse throws on non-numeric text, leaving the stored value as it was.
		GlobalValue.VideoAppear = int.Parse(str);
	}

	public void CallCommentAppeared()
	{
		print("CallCommentAppeared");
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Cm_Button");
	}

	public void GetValueOfCommentCallback(string str)
	{
		GlobalValue.CommentAppear = int.Parse(str);
	}

	public void CallCdkey()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Ex_Dialog");
	}

	public void GetEx_ID(string str)
	{
		// Codes 1 to 10 add 500 times the code, e.g. code 3 adds 1500.
		if (int.Parse(str) == 1)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
		}
		else if (int.Parse(str) == 2)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
		}
		else if (int.Parse(str) == 3)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
		}
		else if (int.Parse(str) == 4)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
		}
		else if (int.Parse(str) == 5)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
		}
		else if (int.Parse(str) == 6)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
		}
		else if (int.Parse(str) == 7)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
		}
		else if (int.Parse(str) == 8)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
		}
		else if (int.Parse(str) == 9)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
		}
		else if (int.Parse(str) == 10)
		{
			_Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
		}
		PlayerPrefs.SetInt("Coin", _Coin);
	}

	public void CallGetNoTest_BL()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_NoTest_BL");
	}

	public void GetPercentCallback(string str)
	{
		GlobalValue.GetNoTest_BL = int.Parse(str);
	}

	public void CallBudan()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("check_Budan_Now");
	}

	public void GetBudanCallback(string str)
	{
		int order = int.Parse(str);
		// A nonzero order is granted as a completed purchase through GetPayCallback; 0 means
		// nothing is pending.
		if (order != 0)
		{
			order_num = order;
			GetPayCallback("true");
		}
	}

	public void CallShowAdsLevel()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Ad_Level");
	}

	public void GetShowAdsLevel(string str)
	{
		// Saves the level the host supplies into PlayerPrefs through GlobalValue.
		GlobalValue.GetShowAdsLevel = int.Parse(str);
	}

	public void CallShowAds()
	{
		print("ADS");
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Inter_Ad");
	}

	public void CallCheckAgain()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("checkSendFlag_Again");
	}

	public void CallShowToast(string str)
	{
		print(str);
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("showToast", str);
	}

	public void GameExit()
	{
		// Exits only from the "playing" scene while the Menu object is active.
		if (SceneManager.GetActiveScene().name == "playing" && Menu.activeSelf)
		{
			new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("gameExit");
		}
	}

	public void OpenMoreGame()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("JD_MoreGame");
	}

	public void CallUIType()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_UI_Type");
	}

	public void GetUIType(string str)
	{
		GlobalValue.UITpyeAppear = int.Parse(str);
	}

	public void OpenInfo()
	{
		GameObject canvas = GameObject.Find("Canvas");
		GameObject information = canvas.transform.Find("Information").gameObject;
		if (information != null)
		{
			information.SetActive(true);
		}
	}
}
