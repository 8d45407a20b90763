    /// <summary>
    /// Интерфейс обработчика действий пользователя
    /// </summary>
    public interface IUserActionChecker
    {
        /// <summary>
        /// count is a float, so fractional amounts can accumulate. Reset takes the same action key.
        /// </summary>
        bool UpdateProgress(UserAction action, float count);
        void Reset(UserAction action);
    }
