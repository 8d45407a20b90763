    /// <summary>
    /// Progress state of a user action: active, done, or bought.
    /// </summary>
    public enum UserActionStatus
    {
        Active = 0,
        Done = 1,
        Bought = 2
    }
