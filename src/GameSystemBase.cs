/*
 * Holds static state shared by the whole game client. It covers platform and build checks based on
 * Unity's runtime platform and the app name from PluginUtil, cached UI roots and anchors,
 * notification switches, and counters for scene setup and shader loading. Because nearly every
 * member is static, values outlive scenes and are shared by all subclasses. The anchors, uiRoot
 * and base_inst are never assigned in this class, so derived code must set them or their getters
 * return null. Scene setup advances one step per ProgInitSceneState call, and isEnableInit tells a
 * step whether it is next.
 */
using System;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;

public class GameSystemBase : MonoBehaviour
{
    public static bool isDevelopServer;
    public static string appliVersion;
    public static string serverVersion;

    protected static UIAnchor anchorCenter;
    protected static UIAnchor anchorBottomLeft;
    protected static UIAnchor npcNameAnchor;
    protected static UIAnchor mobNameAnchor;
    protected static UIAnchor anchorParty;
    [SerializeField]
    protected UIFont defaultFont;
    private static bool raidNotifyEnable;
    private static bool guerrillaNotifyEnable;
    private static bool siegeNotifyEnable;

    public static bool IsEditorForceGarnorexId
    {
        get
        {
            // The settings file path is relative to the working directory, so this is true only in
            // the editor or a Windows player launched where that file exists.
            return (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
                && System.IO.File.Exists("ProjectSettings\\AvabelEditorSpecialSetting.xml");
        }
    }

    public static bool GoogleSpecialFlag = false;//GOOGLE対策コード用
    public static bool EnableDebugLog = false;
    public static bool DevelopFlag = false;//開発セット時にtrue
    public static ServerMappingInfo[] OptionalServerMapping = new ServerMappingInfo[]{};
    public static ServerInfo[] OptionalServerInfo = new ServerInfo[]{};
    public static bool isUnderReview;
    public static bool isOldVerServer = false;//激動容量削減テストで使用していたサーバーフラグ
    public static bool debugForceAndroidTVPlatform = false;

    private static bool isEnableGooglePlus = false;
    private static bool confirmedEnableGooglePlus = false;

    /// <summary>
    /// The setter is protected, so only this class or a subclass can publish the instance.
    /// </summary>
    public static GameSystemBase base_inst
    {
        get; protected set;
    }
    /// <summary>
    /// GooglePlay版のプラットフォーム
    /// </summary>
    public static bool IsGoogleplayPlatform
    {
        get
        {
            return UnityEngine.Application.platform == RuntimePlatform.Android
                &&
                (PluginUtil.GetAppliName().Equals(GameConstants.googleplayAppName)
                ||
                 PluginUtil.GetAppliName().Equals(GameConstants.googleplayAppNameTest)
                 );
        }
    }

    public static bool IsTormeToPlatform
    {
        get
        {
            return (UnityEngine.Application.platform == RuntimePlatform.Android)
                && PluginUtil.GetAppliName().Equals(GameConstants.tormeToAppName);
        }
    }

    /// <summary>
    /// 開発端末用
    /// </summary>
    public static bool IsDevelopAndroidPlatform
    {
        get
        {
            // The googleplayAppNameTest name satisfies both this check and IsGoogleplayPlatform,
            // so a test build counts as Google Play and as a development device at once.
            return UnityEngine.Application.platform == RuntimePlatform.Android
                && (PluginUtil.GetAppliName().Equals(GameConstants.developAppName)
                || PluginUtil.GetAppliName()==GameConstants.googleplayAppNameTest);
        }
    }

    public static bool IsAndroidTVPlatform()
    {
        // The debug flag wins over the real platform, so AndroidTV behaviour can be forced on any
        // platform, including the editor.
        if (GameSystemBase.debugForceAndroidTVPlatform)
        {
            return true;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (PluginUtil.hasLeanbackLauncherCategory())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// GooglePlus機能をサポートしたビルドタイプかどうか
    /// </summary>
    public static bool IsEnableGooglePlus
    {
        get
        {
            // The result is worked out once and then cached for the life of the process. On a
            // non-Android platform it stays false, and the app list is never consulted.
            if (!confirmedEnableGooglePlus)
            {
                if (UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    if (Array.IndexOf(GameConstants.GooglePlusEnableApps, PluginUtil.GetAppliName()) >= 0) {
                        isEnableGooglePlus = true;
                    }
                }
                confirmedEnableGooglePlus = true;
            }
            return isEnableGooglePlus;
        }
    }

    public static bool forceLowModelSetting
    {
        get {
            return AvabelSetting.Instance.ForceLowModelSetting;
        }
    }

    public static bool IsEnablePushNotifications
    {
        get
        {
            bool enableIos = false;
            // The result needs two things: the server constant must exist with "1" as its first
            // value, and the app must run on iPhone or as the Google Play Android build. A missing
            // constant gives false.
            ConstElement cons = GlobalResources.GLOBAL_RESOURCES.constData.Find("IsEnabledPushNotifications");
            if (cons != null)
                enableIos = (cons.value[0] == "1");

            bool enableAndroid = (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer);

            enableAndroid = enableAndroid || (UnityEngine.Application.platform == RuntimePlatform.Android && IsGoogleplayPlatform);

            return (enableIos && enableAndroid);
        }
    }
    /// <summary>
    /// Windows
    /// </summary>
    public static bool IsWindowsPlatform
    {
        get
        {
            return UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer
                &&
                (
                PluginUtil.GetAppliName().Equals(GameConstants.windowsAppName)
                || PluginUtil.GetAppliName().Equals(GameConstants.windowsAppNameDev)
                );
        }
    }

    /// <summary>
    /// Windowsストアアプリ
    /// </summary>
    public static bool IsWinAppPlatform
    {
        get
        {
            return (UnityEngine.Application.platform == RuntimePlatform.WSAPlayerX86
                || UnityEngine.Application.platform == RuntimePlatform.WSAPlayerX64
                || UnityEngine.Application.platform == RuntimePlatform.WSAPlayerARM)
                &&
                (
                PluginUtil.GetAppliName().Equals(GameConstants.winappAppName)
                || PluginUtil.GetAppliName().Equals(GameConstants.winappAppNameDev)
                );
        }
    }

    protected static UIRoot uiRoot = null;
    public static UIRoot UIRoot
    {
        get
        {
            return uiRoot;
        }
    }

    protected static UIRoot _staticUIRoot = null;
    public static UIRoot staticUIRoot
    {
        get
        {
            // Unity's bool conversion also treats a destroyed object as false, so the root is
            // looked up again after a scene unload. The object must exist at STATIC_UI_ROOT_PATH
            // when this runs.
            if (!_staticUIRoot)
            {
                _staticUIRoot = GameObject.Find(GameConstants.STATIC_UI_ROOT_PATH).GetComponent<UIRoot>();
            }
            return _staticUIRoot;
        }
    }

    public static float UIRootWidth
    {
        get
        {
            // Only the width and height getters fall back to a lookup by name; the UIRoot getter
            // returns whatever is cached, even null.
            if (uiRoot == null) SetUIRootTmp();
            if (uiRoot)
            {
                // The width follows from the fixed UI height and the screen aspect ratio. For
                // example, a 1920x1080 screen with manualHeight 640 gives about 1137 units.
                return Screen.width * uiRoot.manualHeight / Screen.height;
            }
            // If no root can be found, the width is 0; UIRootHeight behaves the same way.
            return 0;
        }
    }

    public static float UIRootHeight
    {
        get
        {
            if (uiRoot == null) SetUIRootTmp();
            if (uiRoot)
            {
                return uiRoot.manualHeight;
            }
            return 0;
        }
    }

    private static void SetUIRootTmp()
    {
        // If no object has this name, uiRoot keeps its old value, and the caller then returns 0.
        GameObject uiRootTmp = GameObject.Find("UI Root (2D)");//ここで設定しなおす
        if (uiRootTmp)
        {
            uiRoot = uiRootTmp.GetComponent<UIRoot>();
        }
    }

    public static Vector3 GetPositionOnUIRoot(Vector3 screenPos)
    {
        // Scales pixels into UI units using the height ratio for all three axes. With manualHeight
        // 640 on a 1080-high screen, (540, 540, 0) becomes (320, 320, 0). With no root, the result
        // is zero.
        return screenPos * UIRootHeight / Screen.height;
    }

    public static UIAnchor AnchorCenter
    {
        get
        {
            return anchorCenter;
        }
    }

    public static UIAnchor AnchorBottomLeft
    {
        get
        {
            return anchorBottomLeft;
        }
    }

    public static UIAnchor NPCNameAnchor
    {
        get
        {
            return npcNameAnchor;
        }
    }

    public static UIAnchor MobNameAnchor
    {
        get
        {
            return mobNameAnchor;
        }
    }

    public static UIAnchor AnchorParty
    {
        get
        {
            return anchorParty;
        }
    }

    /// <summary>
    /// 通知の受け取り可否
    /// </summary>
    public static bool NotifyEnable
    {
        // This is the master switch. The category getters below AND it with their own flag.
        get;
        set;
    }

    /// <summary>
    /// レイド関連の通知受け取り可否
    /// </summary>
    public static bool RaidNotifyEnable
    {
        get
        {
            // The setter stores only the category flag, so switching the master off and on again
            // brings back the earlier category choices. The same holds for GuerrillaNotifyEnable
            // and SiegeNotifyEnable.
            return raidNotifyEnable && NotifyEnable;
        }
        set
        {
            raidNotifyEnable = value;
        }
    }

    /// <summary>
    /// ゲリラ関連の通知受け取り可否
    /// </summary>
    public static bool GuerrillaNotifyEnable
    {
        get
        {
            return guerrillaNotifyEnable && NotifyEnable;
        }
        set
        {
            guerrillaNotifyEnable = value;
        }
    }

    /// <summary>
    /// 攻城戦関連の通知受け取り可否
    /// </summary>
    public static bool SiegeNotifyEnable
    {
        get
        {
            return siegeNotifyEnable && NotifyEnable;
        }
        set
        {
            siegeNotifyEnable = value;
        }
    }


    /// <summary>
    /// These values are setup steps in order. The integer values drive the progress counters, so
    /// any new step must be inserted before MAX.
    /// </summary>
    public enum sceneInitState : int
    {
        Begin = 0,
        PlayerControlPad,
        ShortCut,
        MenuWindow,
        MyPlayer,
        MAX
    }

    private static sceneInitState init_state = sceneInitState.Begin;
    public static sceneInitState initSceneState { get { return init_state; } }
    /// <summary>
    /// A step is allowed only when it comes right after the current state. With init_state at Begin
    /// (0), only PlayerControlPad (1) passes.
    /// </summary>
    public static bool isEnableInit(sceneInitState _state) { return (int)_state - 1 == (int)init_state; }
    public static bool isInitFinished { get { return initSceneState == sceneInitState.MAX; } }
    public static int totalProgress { get { return (int)sceneInitState.MAX; } }
    /// <summary>
    /// This yields 0 to 5 against totalProgress of 5. Because of the jump in ProgInitSceneState, 4
    /// is never reported.
    /// </summary>
    public static int currentProgress { get { return (int)initSceneState == 0 ? 0 : (int)initSceneState; } }

    public static bool ProgInitSceneState()
    {
        if ((int)init_state < (int)sceneInitState.MAX)
        {
            // From Begin, the calls move to 1, 2, then 3 and return false each time. The fourth
            // call reaches MyPlayer (4), finds 4+1 equal to MAX, jumps straight to MAX and returns
            // true, so MyPlayer is never left as the stored state.
            init_state = (sceneInitState)((int)init_state + 1);

            if ((int)init_state + 1 == (int)sceneInitState.MAX)
            {
                init_state = sceneInitState.MAX;
                return true;
            }

            return false;
        }

        // Once MAX is reached, further calls change nothing and keep returning true.
        return true;
    }

    public static bool shaderLoadFinished
    {
        get
        {
            // Finished once the counter set from outside reaches the fixed total of 26. Going past
            // 26 still counts as finished.
            return totalShaderProgress <= currentShaderProgress;
        }
    }

    public static int totalShaderProgress { get { return 26; } } //リソースの総数
    private static int cur_shader_progress = 0;
    public static int currentShaderProgress { get { return cur_shader_progress; } set { cur_shader_progress = value; } }

}
