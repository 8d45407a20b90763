    /// <summary>
    /// Serializable object that is saved locally under keyToSave and can be marked as changed.
    /// </summary>
    public interface ISaveable: ObreDor.ISerializable {

        string keyToSave { get; }
        string SaveLocal();
        void LoadFromLocal();

        void MarkAsChanged();
    }
