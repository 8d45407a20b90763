/*
 * Groups the fixed string keys and enumerations shared across the game: request parameter names,
 * local preference keys, a score table name and server endpoints. Because these are const strings,
 * every reader and writer of a key or URL compiles the same literal. Renaming a value here
 * therefore changes both sides at once. Two of the enums define aliases, so different member names
 * map to the same underlying value.
 */
namespace Constants
{
    /// <summary>
    /// Field names for reading an Android purchase result: its signature, purchase token and JSON
    /// payload.
    /// </summary>
    public static class Android
    {
        public const string SIGNATURE = "signature";
        public const string TOKEN = "purchaseToken";
        public const string JSON = "json";
    }

    /// <summary>
    /// CloseUp is an alias of NEAR, so both names compare equal and share the value 1.
    /// </summary>
    public enum CameraType
    {
        FAR = 0,
        NEAR = 1,
        CloseUp = NEAR
    }

    /// <summary>
    /// ACCELEROMETR shares the value 0 with GYRO, so a switch on this enum cannot list both as
    /// separate cases.
    /// </summary>
    public enum ControllType
    {
        GYRO = 0,
        KEYS = 1,
        WHEEL = 2,
        ACCELEROMETR = GYRO
    }

    /// <summary>
    /// Key names used in the request and response data exchanged with the server.
    /// </summary>
    public static class Parameters
    {
        public const string UID = "uid";
        public const string TOKEN = "token";
        public const string DEVICE = "device";
        public const string _TOKEN = "_token";
        public const string _SIGNATURE = "_signature";
        public const string PAYLOAD = "payload";
        public const string NEW_UID = "new_uid";
        public const string PLATFORM = "platform";
        /// <summary>
        /// The constant name and its string differ: RACE_ID sends the key hsid.
        /// </summary>
        public const string RACE_ID = "hsid";
        public const string HIGHSCORE = "highscore";
        public const string HIGHSCORES = "highscores";
        public const string COUNTRY = "country";
        public const string USER_DATA = "userData";
        public const string DATA = "data";
        public const string RANK = "rank";
        public const string PROFILE = "profile";
        public const string PROFILE_TYPE = "profileType";
        public const string PROFILE_KEY = "profileKey";
        public const string KEY = "key";
        public const string TYPE = "type";
        public const string PUSH_TOKEN = "pushToken";
        public const string SAVE = "save";
        public const string VALUE = "value";
        public const string USER_NAME = "userName";
        public const string LEVEL = "level";
        public const string CARS = "cars";
        public const string CASH = "cash";
        public const string UPDATES = "updates";
        public const string ADD_GOLD = "addGold";
        public const string ADD_CAR = "addCar";
        public const string ACCOUNT = "account";
        public const string VERSION = "version";
    }

    public static class ParseConstants
    {
        public const string SCORES_TABLE = "GameScore";
        public const string USER_ID = "userId";
    }

    /// <summary>
    /// Keys for values kept in local player preferences, including saved manager state and the
    /// music and sound volume settings.
    /// </summary>
    public static class Prefs
    {
        public const string SAVE = "playerSave";
        public const string INVENTORY = "inventory";
        public const string PLAYER_INFO = "playerInfo";
        public const string RACE_MANAGER = "raceManager";
        public const string ACTIONS_MANAGER = "actionsManager";
        public const string PUSH_TO_SERVER = "pushToServer";
        public const string LOGIN_TO_GP = "loginToGP";
        public const string TRASSA_MANAGER = "trassaManager";
        public const string MUSIC_VOLUME = "music_volume";
        public const string SOUND_VOLUME = "sound_volume";
    }

    /// <summary>
    /// The server key and endpoint URLs. Each endpoint URL begins with the same text as HOST, so a
    /// change of host must be repeated in every entry.
    /// </summary>
    public static class Server
    {
        public const string KEY = "YOUR_SERVER_KEY";
        public const string HOST = "http://game-server.example/";
        public const string TOKEN_URL = "http://game-server.example/api/token";
        public const string REGISTER_URL = "http://game-server.example/api/register";
        public const string PROFILE_URL = "http://game-server.example/api/profile";
        public const string SAVE_URL = "http://game-server.example/api/save";
        public const string LOAD_URL = "http://game-server.example/api/load";
        public const string HIGHSCORE_PUSH_URL = "http://game-server.example/api/highscorePush";
        public const string HIGHSCORE_URL = "http://game-server.example/api/highscore";
        public const string PING = "http://game-server.example/api/ping";
    }
}
