/// <summary>
/// Fixed names and paths shared by the client: resource folders, const-table names and the
/// application names of each build.
/// </summary>
public static class GameConstants
{
    // リソースパス
    public const string RESOURCE_PATH_PREFAB = "/Prefab/";
    /// <summary>
    /// The slashes differ: RESOURCE_PATH_PREFAB has one on both sides, the others only at the end,
    /// and plain concatenation of these paths has to allow for that.
    /// </summary>
    public const string RESOURCE_PATH_PET = "Pet/";
    public const string ResourceDirPath = "resources/";
    public const string STATIC_UI_ROOT_PATH = "Static UI Root";

    // 定数テーブルの名前
    public const string LOGIN_BONUS_CONST_NAME = "EverydayLoginBonus";
    /// <summary>
    /// The Base and ExtendMax names come in pairs for weight, bag and garage, while the crystal
    /// case and element case have only an ExtendMax name.
    /// </summary>
    public const string USE_NEW_GUERRILLA_QUEST_NOTIFY = "UseNewGuerrillaQuestNotify";
    public const string WEIGHT_LIMIT_BASE = "WeightLimitBase";
    public const string WEIGHT_EXTEND_MAX = "WeightExtendMax";
    public const string BAG_LIMIT_BASE = "BagLimitBase";
    public const string BAG_LIMIT_EXTEND_MAX = "BagLimitExtendMax";
    public const string GARAGE_LIMIT_BASE = "GarageLimitBase";
    public const string GARAGE_LIMIT_EXTEND_MAX = "GarageLimitExtendMax";
    public const string CRYSTALCASE_LIMIT_EXTEND_MAX = "CrystalCaseLimitExtendMax";
    public const string ELEMENTCASE_LIMIT_EXTEND_MAX = "ElementCaseLimitExtendMax";

    // 見習いの職業ID
    public const int FEATURE_ID_NOVICE = 0;

    // アプリ名
    public const string googleplayAppName = "com.example.client.googleplay";
    /// <summary>
    /// The googleplay, windows and winapp builds each have a second name formed by adding a suffix;
    /// tormeto and develop have none.
    /// </summary>
    public const string googleplayAppNameTest = "com.example.client.googleplay.test";
    public const string tormeToAppName = "com.example.client.tormeto";
    public const string developAppName = "com.example.client.develop";
    public const string windowsAppName = "com.example.client.windows";
    public const string windowsAppNameDev = "com.example.client.windows.dev";
    public const string winappAppName = "com.example.client.winapp";
    public const string winappAppNameDev = "com.example.client.winapp.dev";
    /// <summary>
    /// Refers to the two googleplay constants above, so changing either of them changes this list
    /// as well.
    /// </summary>
    public static readonly string[] GooglePlusEnableApps = new string[] { googleplayAppName, googleplayAppNameTest };
}
