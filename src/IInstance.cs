    /// <summary>
    /// Lifecycle pair for objects that set themselves up in Awake and tear down in OnDestroy.
    /// </summary>
    public interface IInstance
    {
        void Awake();
        void OnDestroy();
    }
