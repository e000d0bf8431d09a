/*
 * Builds and runs the character-selection window. Awake clones a template button into a grid
 * spread over several pages, puts a link button at each index listed in _facebookNumber, then
 * unlocks every button below the saved OpenPlayers count. OpenPlayers and IsUnlockCase are stored
 * through Saving, so unlock progress persists. Opening the window with SetVisible(true) jumps to
 * the current player's page and pops the rows in one after another with a looping iTween ValueTo.
 * SwitchPage slides the button root and the page marker with two more ValueTo tweens, and
 * OpenPlayers is moved past link indices.
 */
using System;
using UnityEngine;

public class PlayersMenu : Window
{
    [Serializable]
    private struct AnimSettings
    {
        public float totalTime;
        public iTween.EaseType easeType;
        public float scaleFrom;
    }

    /// <summary>
    /// True while a page slide is running; SwitchPage sets it and EndMovePage clears it.
    /// </summary>
    public bool pagesInMove;
    [SerializeField]
    private Transform _buttonsRoot;
    [SerializeField]
    private PlayerButton _sourceButton;
    [Header("Социальные кнопки")]
    [SerializeField]
    private FacebookPlayerButton _facebookButton;
    /// <summary>
    /// Indices in the full button grid (0 to PlayersCount-1) that get a link button instead of a
    /// player. _facebookURL and _facebookIcon are read at the same positions.
    /// </summary>
    [SerializeField, Tooltip("Номера кнопок (в пределах общего количества кнопок)")]
    private int[] _facebookNumber;
    [SerializeField, Tooltip("Ссылки по которым будет переход после нажатия на определённую кнопку")]
    private string[] _facebookURL;
    [Tooltip("Иконки"), SerializeField]
    private Sprite[] _facebookIcon;
    [Header("Страницы с выбором персонажа")]
    [SerializeField, Tooltip("Номер стартовой страницы")]
    private int _defaultOpen;
    [Tooltip("Количество страниц"), SerializeField]
    private int _pagesCount;
    [Tooltip("Количество колонок на одной странице"), SerializeField]
    private int _columnsCount;
    [Tooltip("Количество строк на одной странице"), SerializeField]
    private int _rowsCount;
    [SerializeField, Space(10f)]
    private Vector2 _buttonsRootPos;
    [SerializeField]
    private Vector2 _gap;
    /// <summary>
    /// Unlock prices, cycled by OpenPlayers.
    /// </summary>
    [SerializeField]
    private int[] _prices;
    [SerializeField]
    private PlayersMenu.AnimSettings _animSettings;
    [SerializeField]
    private PlayersMenu.AnimSettings _animPageSettings;
    [SerializeField]
    private Transform _currentPageMarker;
    [SerializeField]
    private Transform _pageMarker;
    [SerializeField]
    private float _pageMarkerSize;
    [SerializeField]
    private GameObject _arrowScrolling;
    private PlayerButton[] _playersButtons;
    /// <summary>
    /// Static target scale for the pop-in, taken from the template button.
    /// </summary>
    private static float _scaleTo;
    /// <summary>
    /// The row currently being popped in, from 0 to _rowsCount-1.
    /// </summary>
    private static int _valueToCounter;
    private int _startPage;
    private int _currentPage;
    /// <summary>
    /// Scratch vector shared by MovePage and MovePageMarker.
    /// </summary>
    private Vector3 _rootButtonsPosition;
    private float _startMarkerPagePosition;
    private Transform[] _pageMarkers;

    public int OpenPlayers
    {
        get
        {
            // Read from Saving, with _defaultOpen passed as the default.
            return Saving.GetValue(Saving.OPEN_PLAYERS, this._defaultOpen);
        }
        private set
        {
            Saving.SetValue(Saving.OPEN_PLAYERS, value);
        }
    }

    public int CurrentPrice
    {
        get
        {
            // The modulo wraps the price list: with three prices and OpenPlayers 4, the price is
            // _prices[1].
            return this._prices[this.OpenPlayers % this._prices.Length];
        }
    }

    public Sprite CurrentSprite
    {
        get
        {
            return MonoSingleton<PlayerSprites>.Instance.MainSprites(this.OpenPlayers, false);
        }
    }

    public int PlayersCount
    {
        get
        {
            // Total grid slots, link buttons included. For example, 3 columns, 4 rows and 2 pages
            // give 24.
            return this._columnsCount * this._rowsCount * this._pagesCount;
        }
    }

    public static bool IsUnlockCase
    {
        get
        {
            return Saving.GetValue(Saving.SKIN_UNLOCK_CASE) != 0;
        }
        set
        {
            Saving.SetValue(Saving.SKIN_UNLOCK_CASE, (!value) ? 0 : 1);
        }
    }

    public bool AllOpen
    {
        get
        {
            // Compared with PlayersCount, which includes link slots, because OpenPlayers is
            // advanced past them.
            return this.OpenPlayers == this.PlayersCount;
        }
    }

    public int PageCount
    {
        get
        {
            return this._pagesCount;
        }
    }

    public static float FacebookScaleMultiplier { get; private set; }

    private void Awake()
    {
        PlayersMenu._scaleTo = this._sourceButton.CachedTransform.localScale.x;
        // Ratio of the link button's x scale to a normal button's, applied during the pop-in to
        // link buttons that are still locked. For example, 1.2 over 1.0 gives 1.2.
        PlayersMenu.FacebookScaleMultiplier = this._facebookButton.CachedTransform.localScale.x / this._sourceButton.CachedTransform.localScale.x;
        this._playersButtons = this.CreateButtons(this._sourceButton);
        this._buttonsRoot.localPosition = new Vector3(0f, 0.5f, 0f);
        // The templates are destroyed once all clones exist.
        UnityEngine.Object.Destroy(this._sourceButton.gameObject);
        UnityEngine.Object.Destroy(this._facebookButton.gameObject);
        if (this._pagesCount > 1)
        {
            this.GeneratePageMarkers();
        }
        else
        {
            UnityEngine.Object.Destroy(this._currentPageMarker.gameObject);
        }
        UnityEngine.Object.Destroy(this._pageMarker.gameObject);
        // Walks the link indices in array order. With OpenPlayers 4 and links {4, 5} it moves to 5
        // and then 6; with the order {5, 4} it stops at 5.
        foreach (int facebookNumber in this._facebookNumber)
        {
            if (this.OpenPlayers == facebookNumber)
            {
                this.OpenPlayers++;
            }
        }
        // Restores saved progress without user effects; UnlockPlayer skips link indices itself.
        for (int j = 0; j < this.OpenPlayers; j++)
        {
            this.UnlockPlayer(false, j);
        }
    }

    protected override void Start()
    {
        base.Start();
        // Restores the sprite of the saved current player.
        int value = Saving.GetValue(Saving.CURRENT_PLAYER);
        MonoSingleton<Player>.Instance.SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(value, false), value, false);
    }

    private void GeneratePageMarkers()
    {
        this._pageMarkers = new Transform[this._pagesCount];
        // Centers the markers: with 3 pages and a size of 1, the start is -(1.5 - 0.5) = -1,
        // giving markers at -1, 0 and 1.
        this._startMarkerPagePosition = -(this._pagesCount * this._pageMarkerSize / 2f - this._pageMarkerSize * 0.5f);
        this._currentPageMarker.localPosition = new Vector3(this._startMarkerPagePosition, -6.5f, -1.5f);
        for (int i = 0; i < this._pagesCount; i++)
        {
            Transform pageMarker = UnityEngine.Object.Instantiate<Transform>(this._pageMarker);
            // Markers are created hidden; SetVisible shows them.
            pageMarker.parent = base.transform;
            pageMarker.localPosition = new Vector3(this._startMarkerPagePosition + this._pageMarkerSize * i, -6.5f, -1f);
            pageMarker.gameObject.SetActive(false);
            this._pageMarkers[i] = pageMarker;
        }
    }

    private PlayerButton[] CreateButtons(PlayerButton source)
    {
        // The array index equals the button's Number: slots run page by page, row by row within a
        // page.
        PlayerButton[] buttons = new PlayerButton[this._columnsCount * this._rowsCount * this._pagesCount];
        Vector2 buttonSize = source.GetComponent<SpriteRenderer>().bounds.size;
        Vector2 pageSize = new Vector2(buttonSize.x * this._columnsCount + this._gap.x * (this._columnsCount - 1), buttonSize.y * this._rowsCount + this._gap.y * (this._rowsCount - 1));
        Vector2 worldSize = MonoSingleton<MainCamera>.Instance.WorldSize;
        for (int i = 0; i < this._pagesCount; i++)
        {
            for (int j = 0; j < this._columnsCount; j++)
            {
                for (int k = 0; k < this._rowsCount; k++)
                {
                    // Each page is offset by one world width. Within a page, each column steps by
                    // button width plus gap and each row steps down by button height plus gap.
                    Vector2 position = new Vector2(worldSize.x * i + (buttonSize.x + this._gap.x) * j, -(buttonSize.y + this._gap.y) * k);
                    // Shifts the grid so the page is centered on the origin. Buttons 2 wide with a
                    // gap of 0.5 in 3 columns make a page 7 wide, so the columns land at -2.5, 0
                    // and 2.5.
                    position = new Vector2(position.x - pageSize.x / 2f + buttonSize.x / 2f, position.y + pageSize.y / 2f - buttonSize.y / 2f);
                    // For example, with 3 columns and 4 rows, page 1, row 2, column 1 gives 2*3 +
                    // 1 + 12 = 19.
                    int number = k * this._columnsCount + j + i * (this._columnsCount * this._rowsCount);
                    PlayerButton playerButton = null;
                    bool isFacebook = false;
                    for (int l = 0; l < this._facebookNumber.Length; l++)
                    {
                        if (number == this._facebookNumber[l])
                        {
                            // The link template is set up with this slot's URL and icon right
                            // before it is cloned.
                            this._facebookButton.openURL = this._facebookURL[l];
                            this._facebookButton.transform.GetChild(0).GetComponent<SpriteFlicker>().SetSprite(1, this._facebookIcon[l]);
                            playerButton = this.AddButton(this._facebookButton, position);
                            playerButton.Number = number;
                            playerButton.ProcessUnlock();
                            isFacebook = true;
                            break;
                        }
                    }
                    if (!isFacebook)
                    {
                        playerButton = this.AddButton(source, position);
                        playerButton.Number = number;
                    }
                    // Stored by Number, so the array index matches the slot index.
                    buttons[playerButton.Number] = playerButton;
                }
            }
        }
        return buttons;
    }

    private PlayerButton AddButton(PlayerButton source, Vector2 pos)
    {
        PlayerButton playerButton = UnityEngine.Object.Instantiate<PlayerButton>(source);
        playerButton.CachedTransform.position = new Vector3(pos.x, pos.y, -1f);
        playerButton.CachedTransform.parent = this._buttonsRoot;
        return playerButton;
    }

    public void UnlockPlayer(bool byUser, int index)
    {
        bool isFacebook = false;
        // Link slots get no sprite or counter update; they only affect the OpenPlayers stepping
        // below.
        foreach (int facebookNumber in this._facebookNumber)
        {
            if (index == facebookNumber)
            {
                isFacebook = true;
                break;
            }
        }
        if (!isFacebook)
        {
            PlayerButton playerButton = this._playersButtons[index];
            // Unlocking an already unlocked button does not raise the counter again.
            if (!playerButton.Unlocked)
            {
                playerButton.Unlocked = true;
                playerButton.CachedRenderer.sprite = MonoSingleton<PlayerSprites>.Instance.MainSprites(index, false);
                MonoSingleton<GUIController>.Instance.Main.Players.IncreaseValue();
            }
        }
        if (!byUser)
        {
            return;
        }
        // An unlock by the user also selects the new player and clears the pending unlock flag.
        MonoSingleton<Player>.Instance.SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(index, false), index, true);
        PlayersMenu.IsUnlockCase = false;
        this.OpenPlayers++;
        // Unlike Awake, this steps over at most one link index, because it returns after the first
        // match.
        foreach (int facebookNumber in this._facebookNumber)
        {
            if (this.OpenPlayers == facebookNumber)
            {
                this.OpenPlayers++;
                return;
            }
        }
    }

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        if (this._pagesCount > 1)
        {
            // Page markers exist only when there is more than one page.
            foreach (Transform pageMarker in this._pageMarkers)
            {
                pageMarker.gameObject.SetActive(state);
            }
            this._currentPageMarker.gameObject.SetActive(state);
        }
        this._buttonsRoot.gameObject.SetActive(state);
        if (!state)
        {
            return;
        }
        if (this._pagesCount > 1)
        {
            // Integer division picks the current player's page: with 12 slots per page, player 19
            // is on page 1.
            this._startPage = Player.Number / (this._columnsCount * this._rowsCount);
            this._buttonsRoot.localPosition = new Vector3(-11.5f * this._startPage, 1.3f, 0f);
            this._currentPage = this._startPage;
            this._currentPageMarker.localPosition = new Vector3(this._startMarkerPagePosition + this._pageMarkerSize * this._startPage, -6.5f, -1.5f);
        }
        foreach (PlayerButton playerButton in this._playersButtons)
        {
            // Buttons start at zero scale, and the pop-in grows them row by row.
            playerButton.CachedTransform.localScale = Vector2.zero;
        }
        // Stops any running pop-in or page slide before starting a fresh pop-in at row 0.
        iTween.Stop(base.gameObject);
        PlayersMenu._valueToCounter = 0;
        this.ValueTo();
    }

    protected override void CloseWindow()
    {
        base.CloseWindow();
        // Remembers the page the window was left on.
        this._startPage = this._currentPage;
    }

    private void ValueTo()
    {
        // Each loop grows one row over totalTime/_rowsCount; for example, 1.2 s and 3 rows give
        // 0.4 s per row. OnOpen moves to the next row at the end of each loop.
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            this._animSettings.scaleFrom,
            "to",
            PlayersMenu._scaleTo,
            "time",
            this._animSettings.totalTime / this._rowsCount,
            "onupdate",
            "OnValueTo",
            "onupdatetarget",
            base.gameObject,
            "oncomplete",
            "OnOpen",
            "oncompletetarget",
            base.gameObject,
            "easetype",
            this._animSettings.easeType,
            "looptype",
            iTween.LoopType.loop
        }));
    }

    private void OnValueTo(float value)
    {
        for (int i = 0; i < this._pagesCount; i++)
        {
            for (int j = 0; j < this._columnsCount; j++)
            {
                // Picks column j of the current row on every page at once, using the same
                // numbering as CreateButtons.
                int number = i * this._columnsCount * this._rowsCount + j + this._columnsCount * PlayersMenu._valueToCounter;
                this._playersButtons[number].CachedTransform.localScale = Vector2.one * value;
                foreach (int facebookNumber in this._facebookNumber)
                {
                    // Locked link buttons get the extra FacebookScaleMultiplier factor on top of
                    // the tween value.
                    if (number == facebookNumber && !this._playersButtons[number].Unlocked)
                    {
                        this._playersButtons[number].CachedTransform.localScale *= PlayersMenu.FacebookScaleMultiplier;
                        break;
                    }
                }
            }
        }
    }

    private void OnOpen()
    {
        PlayersMenu._valueToCounter++;
        // After the last row, the looping tween is stopped and the counter rewound.
        if (PlayersMenu._valueToCounter == this._rowsCount)
        {
            iTween.Stop(base.gameObject);
            PlayersMenu._valueToCounter = 0;
        }
    }

    public void SwitchPage(int direction)
    {
        int previousPage = this._currentPage;
        this._currentPage += direction;
        // Out-of-range requests are clamped and return without any animation: on page 0, a
        // direction of -1 stays on page 0.
        if (this._currentPage < 0)
        {
            this._currentPage = 0;
            return;
        }
        if (this._currentPage >= this._pagesCount)
        {
            this._currentPage = this._pagesCount - 1;
            return;
        }
        this.pagesInMove = true;
        this.SwitchPageMarker(previousPage, this._currentPage);
        // Tweens the page position in world widths. MovePage applies it negated to the root's x,
        // so page 2 with a width of 10 ends at x -20.
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            previousPage * MonoSingleton<MainCamera>.Instance.WorldSize.x,
            "to",
            this._currentPage * MonoSingleton<MainCamera>.Instance.WorldSize.x,
            "time",
            this._animPageSettings.totalTime,
            "onupdate",
            "MovePage",
            "onupdatetarget",
            base.gameObject,
            "oncomplete",
            "EndMovePage",
            "oncompletetarget",
            base.gameObject,
            "easetype",
            this._animPageSettings.easeType,
            "looptype",
            iTween.LoopType.none
        }));
    }

    private void MovePage(float value)
    {
        // Copies the whole position so that only x changes.
        this._rootButtonsPosition = this._buttonsRoot.localPosition;
        this._rootButtonsPosition.x = -value;
        this._buttonsRoot.localPosition = this._rootButtonsPosition;
    }

    private void EndMovePage()
    {
        this.pagesInMove = false;
    }

    private void SwitchPageMarker(float from, float to)
    {
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            this._startMarkerPagePosition + from * this._pageMarkerSize,
            "to",
            this._startMarkerPagePosition + to * this._pageMarkerSize,
            "time",
            this._animPageSettings.totalTime,
            "onupdate",
            "MovePageMarker",
            "onupdatetarget",
            base.gameObject,
            "oncomplete",
            "EndMovePageMarker",
            "oncompletetarget",
            base.gameObject,
            "easetype",
            this._animPageSettings.easeType,
            "looptype",
            iTween.LoopType.none
        }));
    }

    private void MovePageMarker(float value)
    {
        this._rootButtonsPosition = this._currentPageMarker.localPosition;
        this._rootButtonsPosition.x = value;
        this._currentPageMarker.localPosition = this._rootButtonsPosition;
    }

    private void EndMovePageMarker()
    {
    }

    private void UpdateNewPlayers()
    {
        // When the stored total differs from the current grid size, saves the new total and sets
        // the new-players tooltip flag.
        if (Saving.GetValue(Saving.TOTAL_PLAYERS) != this.PlayersCount)
        {
            Saving.SetValue(Saving.TOTAL_PLAYERS, this.PlayersCount);
            Saving.SetValue(Saving.TOOLTIP_NEW_PLAYERS, 1);
        }
    }
}
