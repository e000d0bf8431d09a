/*
 * Runs Heyzap ads: interstitials, rewarded (incentivized) videos and banners. Two persisted
 * counters grow with each gameplay start. One lets an interstitial show at game over, and the
 * other lets a rewarded video be offered once a video is loaded. The static listeners react to ad
 * display states: they mute or unmute sound through SoundController, pay rewards through
 * GUIController and fetch the next video. The static _gameovers counter is shared by the listeners
 * and OnPlayUp, and it decides when banners are reloaded.
 */
using UnityEngine;

using Heyzap;

public class AdsController : MonoSingleton<AdsController> 
{
	private const string PUBLISHER_ID = "YOUR_HEYZAP_PUBLISHER_ID";
	private const int INTERSTITIALS_GAMES_COUNT = 5;
	private const int REWARD_GAME_NUMBER = 4;
	private const int GAMEOVERS_COUNT = 20;
	private const float DELAY_FOR_INITIAL_BANNER_LOAD = 20;

	private static int _gameovers;

	private static HZInterstitialAd.AdDisplayListener InterstitialListener = (adState, adTag) => 
	{
		if (adState.Equals("show"))
		{
			MonoSingleton<SoundController>.Instance.OnAds(true);
			// Showing an interstitial resets the counter, so the next one needs another five
			// gameplay starts.
			ResetInterstitialsGames();
		}

		if (adState.Equals("hide")) 
		{
			MonoSingleton<SoundController>.Instance.OnAds(false);
		}

		// Every display callback, whatever its state, sets this to 1, so the next OnPlayUp reloads
		// the banner.
		_gameovers = 1;
	};

	private static HZIncentivizedAd.AdDisplayListener IncentivizedListener = (adState, adTag) => 
	{
		if (adState.Equals("incentivized_result_complete"))
		{
			// A completed video pays Reward.RewardValue. An incomplete one still reports to
			// GUIController, with 0.
			ConsumeReward(Reward.RewardValue);

			// Сразу подгружаем следующее видео

			HZIncentivizedAd.Fetch();
			MonoSingleton<SoundController>.Instance.OnAds(false);
		}

		if (adState.Equals("incentivized_result_incomplete"))
		{
			ConsumeReward(0);
			HZIncentivizedAd.Fetch();
			MonoSingleton<SoundController>.Instance.OnAds(false);
		}

		_gameovers = 1;
	};

	private static int InterstitialsGames
	{
		get { return Saving.GetValue(Saving.ADS_INTERSTITIALS_GAMES); }
		set { Saving.SetValue(Saving.ADS_INTERSTITIALS_GAMES, value); }
	}

	public static bool InterstitialCase
	{
		// With a count of 5, this becomes true on the fifth OnStartGameplay after a reset.
		get { return InterstitialsGames >= INTERSTITIALS_GAMES_COUNT; }
	}

	private static int RewardGames
	{
		get { return Saving.GetValue(Saving.ADS_REWARD_GAMES); }
		set { Saving.SetValue(Saving.ADS_REWARD_GAMES, value); }
	}

	private void Start()
	{
		// The rewarded video is fetched at once, so RewardCase can be true early. The first banner
		// load is delayed 20 seconds through Invoke by method name, so renaming ReloadBanners
		// silently breaks it.
		HeyzapAds.Start(PUBLISHER_ID, HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.SetDisplayListener(InterstitialListener);
		HZIncentivizedAd.Fetch();
		HZIncentivizedAd.SetDisplayListener(IncentivizedListener);
		Invoke("ReloadBanners", DELAY_FOR_INITIAL_BANNER_LOAD);

		_gameovers = 0;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Resuming (pauseStatus false) reloads the banner.
		if (!pauseStatus)
		{
			ReloadBanners();
		}
	}

	public void OnPlayUp()
	{
		// The counter wraps at 20 and reloads when it reads 1. From 0, one press takes it to 1,
		// and the press after that reloads.
		if (_gameovers >= GAMEOVERS_COUNT)
		{
			_gameovers = 0;
		}

		if (_gameovers == 1)
		{
			ReloadBanners();
		}

		_gameovers++;
	}

	public static void OnStartGameplay()
	{
		InterstitialsGames++;
		RewardGames++;
	}

	public static void OnGameOver()
	{
		if (InterstitialCase)
		{
			// If no-ads was bought or no interstitial is loaded, the counter still resets. The
			// next chance then comes after five more games, not at every game over.
			if (!IAPController.NoAdsPurchased && HZInterstitialAd.IsAvailable()) 
			{
				HZInterstitialAd.Show();
			}
			else
			{
				ResetInterstitialsGames();
			}
		}

		if (!HZIncentivizedAd.IsAvailable()) 
		{
			HZIncentivizedAd.Fetch();
		}
	}

	public static void OnNoAds()
	{
		HZBannerAd.Destroy();
	}

	public static void ShowReward()
	{
		if (HZIncentivizedAd.IsAvailable())
		{
			MonoSingleton<SoundController>.Instance.OnAds(true);

			HZIncentivizedAd.Show();
			ResetInterstitialsGames();
		}
	}

	private static void ConsumeReward(int value)
	{
		// Only a positive payout counts toward GivenRewards.
		if (value > 0) 
		{
			Reward.GivenRewards++;
		}
		MonoSingleton<GUIController>.Instance.OnConsumeReward(value);
	}

	public static bool RewardCase()
	{
		// Both conditions are required: four or more games since ResetRewardGames, and a video
		// already loaded.
		return RewardGames >= REWARD_GAME_NUMBER && HZIncentivizedAd.IsAvailable();
	}

	private static void ResetInterstitialsGames()
	{
		InterstitialsGames = 0;
	}

	public static void ResetRewardGames()
	{
		RewardGames = 0;
	}

	private void ReloadBanners()
	{

		// The old banner is destroyed before a new one is shown. Nothing happens after a no-ads
		// purchase.
		if (!IAPController.NoAdsPurchased)
		{
			HZBannerAd.Destroy();
			HZBannerAd.ShowWithOptions(new HZBannerShowOptions());
		}
	}
}
