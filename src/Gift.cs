/*
 * Tracks a persistent mushroom gift. Once 30 games have been started, a game over grants a gift
 * whose size shrinks with each gift given. The gift lasts until the user claims it through
 * ConsumeGift(true) or until the second game over after the one that granted it. All counters are
 * loaded from Saving at type initialization and written back on every change, so they survive
 * restarts.
 */
using UnityEngine;

public static class Gift
{
    private const int GAMES_COUNT = 30;

    private const int STEP_GIFT = 5;

    private const int MIN_GIFT = 10;

    private const int MAX_GIFT = 30;

    public static int GiftValue = Saving.GetValue(Saving.GIFT_VALUE);

    private static int _games = Saving.GetValue(Saving.GIFT_GAMES);

    private static int _gameovers = Saving.GetValue(Saving.GIFT_GAMEOVERS);

    private static int _givenGifts = Saving.GetValue(Saving.GIVEN_GIFTS);

    public static void OnStartGameplay()
    {
        Gift._games++;
        Saving.SetValue(Saving.GIFT_GAMES, Gift._games);
    }

    public static void OnGameOver()
    {
        if (Gift.GiftValue > 0)
        {
            if (Gift._gameovers > 0)
            {
                Gift.ConsumeGift(false);
            }
            else
            {
                Gift._gameovers++;
                Saving.SetValue(Saving.GIFT_GAMEOVERS, Gift._gameovers);
            }
        }
        // Checked after the consume step, so a gift granted here survives the current game over.
        if (Gift._games >= GAMES_COUNT)
        {
            Gift.GiftValue = Gift.GiveGift();
            Saving.SetValue(Saving.GIFT_VALUE, Gift.GiftValue);
        }
    }

    private static int GiveGift()
    {
        // Gives 30, 25, 20, 15, then 10 for every later gift; for example, after 3 gifts the
        // result is 30 - 15 = 15.
        int result = Mathf.Clamp(MAX_GIFT - STEP_GIFT * Gift._givenGifts, MIN_GIFT, MAX_GIFT);
        Gift._games = 0;
        Gift._givenGifts++;
        Saving.SetValue(Saving.GIFT_GAMES, Gift._games);
        Saving.SetValue(Saving.GIVEN_GIFTS, Gift._givenGifts);
        return result;
    }

    public static void ConsumeGift(bool byUser)
    {
        if (byUser)
        {
            MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom, Gift.GiftValue);
        }
        Gift._gameovers = 0;
        Gift.GiftValue = 0;
        // Passes the saved value, which still holds the gift amount because the zero is only saved
        // on the lines below.
        MonoSingleton<GUIController>.Instance.OnConsumeGift(byUser, Saving.GetValue(Saving.GIFT_VALUE));
        Saving.SetValue(Saving.GIFT_GAMEOVERS, Gift._gameovers);
        Saving.SetValue(Saving.GIFT_VALUE, Gift.GiftValue);
    }
}
