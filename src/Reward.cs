/*
 * Computes the size of a reward so that it shrinks as more rewards are given, and persists the
 * count of rewards given.
 */
using UnityEngine;

public static class Reward
{
    private const int STEP_REWARD = 5;
    private const int MIN_REWARD = 20;
    private const int MAX_REWARD = 50;

    /// <summary>
    /// Loaded once when the class is first used; later changes go through GivenRewards so the cache
    /// and PlayerPrefs stay equal.
    /// </summary>
    private static int _givenRewards = Saving.GetValue(Saving.GIVEN_REWARDS);

    public static int RewardValue
    {
        // Starts at 50 and drops by 5 per reward already given, never below 20: 0 given gives 50,
        // 3 given gives 35, 6 or more give 20.
        get { return Mathf.Clamp(MAX_REWARD - STEP_REWARD * _givenRewards, MIN_REWARD, MAX_REWARD); }
    }

    public static int GivenRewards
    {
        get { return _givenRewards; }
        set
        {
            _givenRewards = value;
            Saving.SetValue(Saving.GIVEN_REWARDS, value);
        }
    }

    public static void ShowReward()
    {
        AdsController.ShowReward();
    }
}
