/*
 * Picks sprites for each skin index; skin 0 also draws on the special set for idle animation and a
 * suspend pose, while other skins use only the main and additional arrays.
 */
using UnityEngine;

public class PlayerSprites : MonoSingleton<PlayerSprites>
{
    private const int MAIN_NUMBER = 0;

    [SerializeField]
    private Sprite[] _mainSprites;
    [SerializeField]
    private Sprite[] _additionalSprites;
    [SerializeField]
    private Sprite[] _specialSprites;

    /// <summary>
    /// Only skin 0 with forAnimation true gets a random special sprite; every other call indexes
    /// _mainSprites, so the index must be inside that array.
    /// </summary>
    public Sprite MainSprites(int index, bool forAnimation)
    {
        return (forAnimation && index == MAIN_NUMBER) ? _specialSprites[Random.Range(0, _specialSprites.Length)] : _mainSprites[index];
    }

    public Sprite AdditionalSprites(int index)
    {
        return _additionalSprites[index];
    }

    /// <summary>
    /// Passing false changes nothing; the sprite is restored later through OnHit or a blink.
    /// </summary>
    public void OnSuspendGameplay(bool suspend)
    {
        if (suspend)
        {
            if (Player.Number == MAIN_NUMBER)
            {
                MonoSingleton<Player>.Instance.SetSprite(_specialSprites[_specialSprites.Length - 1]);
            }
        }
    }

    /// <summary>
    /// Puts skin 0 back on its plain main sprite, replacing the suspend pose.
    /// </summary>
    public void OnHit()
    {
        if (Player.Number == MAIN_NUMBER)
        {
            MonoSingleton<Player>.Instance.SetSprite(MainSprites(MAIN_NUMBER, false));
        }
    }
}
