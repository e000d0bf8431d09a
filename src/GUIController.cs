using UnityEngine;
using SmartLocalization;

/// <summary>
/// Контроллер графического интерфейса
/// </summary>
public class GUIController : MonoSingleton<GUIController>
{
    public enum EGUI
    {
        Score = 0x0,
        Record = 0x1,
        Mushroom = 0x2,
    }

    public enum EState
    {
        Main = 0x0,
        Tutorial = 0x1,
        Players = 0x2,
        Info = 0x3,
        DebugSettings = 0x4,
        NotVisible = 0x5,
    }

    /// Игр для отображения рекорда
    private const int GAMES_FOR_RECORD_SHOWING = 1;
    /// Очков для отображения рекорда
    private const int SCORE_FOR_RECORD_SHOWING = 1;

    /// Окна
    [SerializeField]
    private MonoBehaviour[] _menus;
    /// Счётчики на экране
    [SerializeField]
    private GUICounter[] _guiCounters;

    /// Анимация флага при превышении рекорда
    [SerializeField]
    private Flag _flag;
    /// Окно рекорда
    [SerializeField]
    private MenuRecord _menuRecord;

    /// Состояние пользовательского уровня (с контролем навигации Back)
    public static EState State { get; set; }

    /// Главное окно
    public MainMenu Main
    {
        get
        {
            return (MainMenu)_menus[(int)EState.Main];
        }
    }

    /// Меню обучения
    private TutorialMenu Tutorial
    {
        get
        {
            return (TutorialMenu)_menus[(int)EState.Tutorial];
        }
    }

    /// Выбор скина
    public PlayersMenu Players
    {
        get
        {
            return (PlayersMenu)_menus[(int)EState.Players];
        }
    }

    /// Количество очков
    public int Score
    {
        get
        {
            return _guiCounters[(int)EGUI.Score].Value;
        }
    }

    /// Значение рекорда
    public int Record
    {
        get
        {
            return _guiCounters[(int)EGUI.Record].Value;
        }
    }

    /// Отображен ли рекорд на экране
    private static bool ShowedRecord
    {
        get
        {
            return Saving.GetValue(Saving.TOTAL_GAMES) >= GAMES_FOR_RECORD_SHOWING &&
                   Saving.GetValue(Saving.RECORD) > SCORE_FOR_RECORD_SHOWING;
        }
    }
        
    public override void Init()
    {
        base.Init();

        _guiCounters[(int)EGUI.Score].Increase(0);
        int record = Saving.GetValue(Saving.RECORD);
        _guiCounters[(int)EGUI.Record].Increase(record);
        _menuRecord.SetValue(record, false);

        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).Increase(Saving.GetValue(Saving.MUSHROOMS), Players.CurrentPrice);
    }

    private void Start()
    {
        SetCountersVisible(true);
    }

    /// <summary>
    /// Открыть главное окно
    /// </summary>
    public void OpenMain()
    {
        State = EState.Main;

        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).OnMainOpen();
        SetCountersVisible(true);

        MonoSingleton<Player>.Instance.SetVisible(true);
        Main.Open();
    }

    /// Закрыть обучение
    public void CloseTutorial()
    {
        Tutorial.Close();
    }

    /// При открытии главной менюшки
    public void OnMainMenuOpen()
    {
        MonoSingleton<Player>.Instance.ScaleTo(false);
    }

    /// При закрытии главной менюшки
    public void OnMainMenuClose()
    {
        switch (State)
        {
            //Открыть обучение
            case EState.Tutorial:
                Tutorial.Open();
                break;
            //Открыть окна с основным состоянием
            case EState.Players:
            case EState.Info:
            case EState.DebugSettings:
                SetCountersVisible(false);
                MonoSingleton<Player>.Instance.SetVisible(false);

                ((Window)_menus[(int)State]).Open();
                break;
        }
    }

    /// При закрытии обучения
    public void OnTutorialClose()
    {
        State = EState.NotVisible;
        //Отобразить счётчик и окно рекорда
        if (ShowedRecord)
        {
            _guiCounters[(int)EGUI.Record].SetVisible(true);
        }

        ((MushroomCounter)_guiCounters[(int)EGUI.Mushroom]).OnStartGameplay();
        MonoSingleton<GameController>.Instance.OnStartGameplay();
    }

    /// При выдаче подарка
    public void OnConsumeGift(bool byUser, int value)
    {
        //Обработать кнопку "большой плей"
        System.Action action = () =>
        {
            Main.ProcessBigButton(true);
        };

        if (byUser)
        {
            MonoSingleton<MushroomBonus>.Instance.Animate(action, value);
        }
        else
        {
            action();
        }
    }

    /// При выдаче подарочного скина
    public void OnConsumeSkin()
    {
        IncreaseValue(EGUI.Mushroom, -Players.CurrentPrice);
        Players.UnlockPlayer(true, Players.OpenPlayers);

        //Если все скины разблокированы - спрятать счётчик грибов
        if (Players.AllOpen)
        {
            _guiCounters[(int)EGUI.Mushroom].SetVisible(false);
        }

        Main.ProcessBigButton(false);
    }

    /// При выдаче вознаграждения
    public void OnConsumeReward(int value)
    {
        //Обработать кнопку "большой плей" и ракушку
        Main.OnConsumeReward(() =>
        {
            Main.ProcessBigButton(true);
        }, value);
    }

    /// Задать отображение элементов внутренними состояниями вида/логики
    private void SetCountersVisible(bool state)
    {
        _guiCounters[(int)EGUI.Score].SetVisible(state);

        //Цены у новых скинов
        if (!Players.AllOpen)
        {
            _guiCounters[(int)EGUI.Mushroom].SetVisible(state);
        }

        //Если условия отображения рекорда выполнены
        if (ShowedRecord)
        {
            _menuRecord.SetVisible(state);        //Запись рекорда
        }
    }

    /// Активировать/деактивировать кнопки покупки
    public void SetPurchaseButtons(bool state)
    {
        Tutorial.SetPurchaseButtons(state);
    }

    /// <summary>
    /// Увеличить определённый счётчик
    /// </summary>
    public void IncreaseValue(EGUI type, int count = 1)
    {
        switch (type)
        {
                //Увеличить счётчик с очками
            case EGUI.Score:
                int score = _guiCounters[(int)type].Value + count;
                //Обработка рекорда
                if (score > Record)
                {
                    SetRecord(score);
                    _flag.Show();

                    _guiCounters[(int)EGUI.Record].SetVisible(false);
                    _menuRecord.SetValue(score, true);
                }

                _guiCounters[(int)type].Increase(count);
                break;

                //Увеличить счётчик с грибами
            case EGUI.Mushroom:
                if (!Players.AllOpen)
                {
                    if (_guiCounters[(int)type].Value + count >= Players.CurrentPrice)
                    {
                        PlayersMenu.IsUnlockCase = true;
                    }

                    ((MushroomCounter)_guiCounters[(int)type]).Increase(count, Players.CurrentPrice);
                    Saving.SetValue(Saving.MUSHROOMS, _guiCounters[(int)type].Value);
                }
                break;
        }
    }

    /// <summary>
    /// Установить новый рекорд (обработка)
    /// </summary>
    private void SetRecord(int value)
    {
        int intEGUI = (int)EGUI.Record;

        if (value > Record)
        {
            _guiCounters[intEGUI].Increase(-_guiCounters[intEGUI].Value);
            _guiCounters[intEGUI].Increase(value);
            Saving.SetValue(Saving.RECORD, Record);
        }
    }

    /// <summary>
    /// При отпускании кнопки старта игры
    /// </summary>
    public void OnPlayUp()
    {
        IncreaseValue(EGUI.Score, -Score);
        _menuRecord.SetVisible(false);
        MonoSingleton<AdsController>.Instance.OnPlayUp();
    }

    /// <summary>
    /// Сброс состояний
    /// </summary>
    public void Reset()
    {
        IncreaseValue(EGUI.Mushroom, 0);
        _guiCounters[(int)EGUI.Record].SetVisible(false);
        _flag.Reset();

        _menuRecord.Reset();
        Main.Reset();
    }
}
