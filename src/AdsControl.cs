/*
 * Keeps one AdsControl alive across scene loads and passes ad requests to the Service component on
 * the main camera. Reward checks report success right away.
 */
using System;
using UnityEngine;

public class AdsControl : MonoBehaviour
{
	private static AdsControl _instance;

	public static AdsControl Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		// When another copy already exists, this one destroys itself.
		if (UnityEngine.Object.FindObjectsOfType(typeof(AdsControl)).Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		_instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void showAds()
	{
		print("ADS");
		Camera.main.GetComponent<Service>().CallShowAds();
	}

	public bool GetRewardAvailable()
	{
		return true;
	}

	public void PlayDelegateRewardVideo(Action<bool> onVideoPlayed)
	{
		onVideoPlayed(true);
	}
}
