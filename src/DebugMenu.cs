/*
 * Load copies the player's current physics values and the generator settings into the items'
 * defaults, then has each item Fill itself. Fill either restores a saved value or uses that
 * default, and each applied value comes back through SetValue. SetValue writes it straight into
 * the live player component or the static generator field, so a change takes effect immediately.
 * The items root is shown and hidden together with the window.
 */
using UnityEngine;

/// <summary>
/// Меню отладки
/// </summary>
public class DebugMenu : Window
{
    /// Элементы регулировок
    public enum EItem
    {
        /// <summary>
        /// Each value doubles as an index into _debugItems, so the inspector array order must match
        /// this enum order exactly.
        /// </summary>
        PlayerMass = 0x0,
        PlayerGravitationScale = 0x1,
        PlayerFriction = 0x2,
        PlayerBounciness = 0x3,
        PlayerJumpForce = 0x4,
        PlayerJumpTorque = 0x5,
        RingGapMin = 0x6,
        RingGapMax = 0x7,
        GameplayVelocityMin = 0x8,
        GameplayVelocityMax = 0x9,
        GameplayVelocityStep = 0xA,
    }

    /// Корневой объект для регулировок
    [SerializeField]
    private Transform _itemsRoot;

    /// Регулировки
    [SerializeField]
    private DebugItem[] _debugItems;

    /// <summary>
    /// Загрузить меню
    /// </summary>
    public void Load()
    {
        //Получить текущие значения и установить их в настраиваемые элементы
        _debugItems[(int)EItem.PlayerMass].DefaultValue = MonoSingleton<Player>.Instance.CachedRigidbody2d.mass;
        _debugItems[(int)EItem.PlayerGravitationScale].DefaultValue = MonoSingleton<Player>.Instance.CachedRigidbody2d.gravityScale;
        // Friction and bounciness go to the collider's shared material, so every collider using
        // that material is affected.
        _debugItems[(int)EItem.PlayerFriction].DefaultValue = MonoSingleton<Player>.Instance.GetComponent<Collider2D>().sharedMaterial.friction;
        _debugItems[(int)EItem.PlayerBounciness].DefaultValue = MonoSingleton<Player>.Instance.GetComponent<Collider2D>().sharedMaterial.bounciness;
        _debugItems[(int)EItem.PlayerJumpForce].DefaultValue = MonoSingleton<Player>.Instance.JumpForce;
        _debugItems[(int)EItem.PlayerJumpTorque].DefaultValue = MonoSingleton<Player>.Instance.Torque;
        _debugItems[(int)EItem.RingGapMin].DefaultValue = GeneratorValues.RING_MIN_GAP_X;
        _debugItems[(int)EItem.RingGapMax].DefaultValue = GeneratorValues.RING_MAX_GAP_X;
        _debugItems[(int)EItem.GameplayVelocityMin].DefaultValue = GeneratorValues.VELOCITY_MIN;
        _debugItems[(int)EItem.GameplayVelocityMax].DefaultValue = GeneratorValues.VELOCITY_MAX;
        _debugItems[(int)EItem.GameplayVelocityStep].DefaultValue = GeneratorValues.VELOCITY_STEP;

        // Fill runs only after every default is set, because an item without a saved value falls
        // back to DefaultValue; a saved value overrides the live setting instead.
        foreach(DebugItem item in _debugItems)
        {
            item.Fill();
        }
    }

    /// <summary>
    /// Установить значение у конкретного элемента
    /// </summary>
    public void SetValue(EItem item, float value)
    {
        // Out-of-range values are passed through unchecked, and an unknown item changes nothing.
        switch (item)
        {
		case EItem.PlayerMass:
			MonoSingleton<Player>.Instance.CachedRigidbody2d.mass = value;
			break;
		case EItem.PlayerGravitationScale:
			MonoSingleton<Player>.Instance.CachedRigidbody2d.gravityScale = value;
			break;
		case EItem.PlayerFriction:
			MonoSingleton<Player>.Instance.GetComponent<Collider2D>().sharedMaterial.friction = value;
			break;
		case EItem.PlayerBounciness:
			MonoSingleton<Player>.Instance.GetComponent<Collider2D>().sharedMaterial.bounciness = value;
			break;
		case EItem.PlayerJumpForce:
			MonoSingleton<Player>.Instance.JumpForce = value;
			break;
		case EItem.PlayerJumpTorque:
			MonoSingleton<Player>.Instance.Torque = value;
			break;
		case EItem.RingGapMin:
			GeneratorValues.RING_MIN_GAP_X = value;
			break;
		case EItem.RingGapMax:
			GeneratorValues.RING_MAX_GAP_X = value;
			break;
		case EItem.GameplayVelocityMin:
			GeneratorValues.VELOCITY_MIN = value;
			// Only the two velocity bounds also call GameController.ClampVelocity; the step change
			// does not.
			GameController.ClampVelocity();
			break;
		case EItem.GameplayVelocityMax:
			GeneratorValues.VELOCITY_MAX = value;
			GameController.ClampVelocity();
			break;
		case EItem.GameplayVelocityStep:
			GeneratorValues.VELOCITY_STEP = value;
			break;
		}
    }

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        // Toggling the items root keeps the adjusters hidden whenever the window is closed.
        _itemsRoot.gameObject.SetActive(state);
    }
}
