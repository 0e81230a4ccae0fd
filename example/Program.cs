using System;
using UnityEngine;

/// <summary>
/// The host: it does what the engine does when the first scene loads. It builds the scene's UI
/// root with its anchors under the GameSystem object, then runs frames.
/// </summary>
public static class Host
{
    public static readonly string[] AnchorNames = { "AnchorCenter", "AnchorBottomLeft", "NPCNameAnchor", "MobNameAnchor", "AnchorParty" };

    /// <summary>
    /// Loads the scene with persistentDataPath set to folder, runs Awake and Start, then frames.
    /// </summary>
    public static GameSystem Start(string folder, int frames)
    {
        Application.persistentDataPath = folder;

        GameObject systemObject = new GameObject("GameSystem");
        GameObject root = new GameObject(GameSystem.UI_ROOT_NAME);
        root.transform.parent = systemObject.transform;
        root.AddComponent<UIRoot>().manualHeight = 720;
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        foreach (string name in AnchorNames)
        {
            GameObject anchor = new GameObject(name);
            anchor.transform.parent = camera.transform;
            anchor.AddComponent<UIAnchor>();
        }

        GameSystem system = systemObject.AddComponent<GameSystem>();
        EngineLoop.RunFrames(frames);
        return system;
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Example <data folder>");
            return 2;
        }
        Start(args[0], 10);
        return 0;
    }
}
