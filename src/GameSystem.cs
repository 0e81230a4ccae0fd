using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The first object of the game scene. It takes the UI root and anchors of the scene, reads the
/// settings and the master data, then advances the scene start-up steps one per frame.
/// </summary>
public class GameSystem : GameSystemBase
{
    public const string UI_ROOT_NAME = "UI Root (2D)";
    public const string SETTING_FILE_NAME = "AvabelSetting.xml";

    /// <summary>
    /// The loading-screen images of the platform's settings block, fetched by the start.
    /// </summary>
    public LoadingImageData loadingImageData = new LoadingImageData();

    void Awake()
    {
        base_inst = this;
        StringTable.languageType = StringTable.GetLanguageType(Application.systemLanguage);

        GameObject root = GameObject.Find(UI_ROOT_NAME);
        if (root)
        {
            uiRoot = root.GetComponent<UIRoot>();
            foreach (UIAnchor anchor in root.GetComponentsInChildren<UIAnchor>(true))
            {
                switch (anchor.name)
                {
                    case "AnchorCenter": anchorCenter = anchor; break;
                    case "AnchorBottomLeft": anchorBottomLeft = anchor; break;
                    case "NPCNameAnchor": npcNameAnchor = anchor; break;
                    case "MobNameAnchor": mobNameAnchor = anchor; break;
                    case "AnchorParty": anchorParty = anchor; break;
                }
            }
        }
    }

    void Start()
    {
        LoadSetting(Path.Combine(Application.persistentDataPath, SETTING_FILE_NAME));

        ServerInfo server = ServerInfo.currentServerInfo ?? new ServerInfo();
        GlobalResources.GLOBAL_RESOURCES = new GlobalResources();
        GlobalResources.GLOBAL_RESOURCES.Load(Path.Combine(Application.persistentDataPath, server.datFileName));
        AvabelSetting.Data platform = AvabelSetting.Instance.GetDataOnPlatform();
        CommonUtilBase.StartCoroutine(loadingImageData.Create(platform != null ? platform.LoadingBackImageList : null));
    }

    void Update()
    {
        if (!isInitFinished && ProgInitSceneState())
        {
            Debug.Log("scene start-up finished");
        }
    }

    /// <summary>
    /// Reads AvabelSetting.Instance from the settings file, when there is one.
    /// </summary>
    static void LoadSetting(string path)
    {
        if (!File.Exists(path))
        {
            Debug.Log("no settings file");
            return;
        }
        using (FileStream stream = File.OpenRead(path))
        {
            AvabelSetting.Instance = (AvabelSetting)new XmlSerializer(typeof(AvabelSetting)).Deserialize(stream);
        }
        AvabelSetting.UpdateCurrentServerInfo();
        Debug.Log("settings loaded");
    }
}
