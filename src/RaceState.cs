/// <summary>
/// Состояние гонки
/// </summary>
public enum RaceState
{
    // Игра запущена
    Playing,
    // Закончена
    Finished,
    // Пауза
    Paused,
    // Перезапуск
    Killed,
    // Прерывание
    Aborted,
    // Запуск
    Starting,
    Running = Playing,
}
