namespace ObreDor
{
    /// <summary>
    /// Тип окна
    /// </summary>
    public enum WindowType
    {
        /// <summary>
        /// Explicit numbers pin each window. Changing one alters what any stored number refers to.
        /// </summary>
        PauseGameWindow = 0,
        FinishGameWindow = 1,
        OkCancelWindow = 2,
        RestoreProgressWindow = 3,
        GoldstoreWindow = 4,
        OkWindow = 5,
        /// <summary>
        /// Окно ожидания
        /// </summary>
        WaitWindow = 6,
        /// <summary>
        /// Окно выбора режима дорожной карты
        /// </summary>
        SelectModeRoadMap = 7,
        UnusedWindow = 8,
        NotEnoughMoney = 9,
        LowLevelWindow = 10,
        ExitWindow = 11,
        RewardWindow = 12,
        /// <summary>
        /// Окно с возможностью возродиться
        /// </summary>
        ReviveWindow = 13,
        NotEnoughMoneyOneButton = 14,

        LoginToSocialWindow = 15,
        /// <summary>
        /// Окно выбора режима
        /// </summary>
        SelectModeDesert =16,
        RateUs =17,
        BoosterWindows =18,
        /// <summary>
        /// ввод имени
        /// </summary>
        PlayerNameWindow =19,
        VipWindow =20,
        PhotoWindow =21,
        /// <summary>
        /// диалог после первого музея
        /// </summary>
        HelloLucyWindow =22,
        /// <summary>
        /// диалог после второго музея
        /// </summary>
        SecondLucyWindow =23,
        /// <summary>
        /// more games
        /// </summary>
        MoreGamesWindow=24,
         /// <summary>
        /// Предложение просмотра видео
        /// </summary>
        VideoDealWindow =25,

        /// <summary>
        /// ShareWindow = 26 and MissionLevelWindow = 27 continue the sequence with no gaps.
        /// </summary>
        ShareWindow =26,

        MissionLevelWindow =27,

        /// <summary>
        /// Implicit value 28, one past MissionLevelWindow. A member appended after it gets 29.
        /// </summary>
        LevelUpWindow
    }
}
