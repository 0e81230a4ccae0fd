/*
 * Static helpers that build and show UI panels at runtime. Every string-path CreateUi overload
 * funnels into one worker. It picks a parent, loads and instantiates a Resources prefab or reuses
 * a same-named object, moves it past its siblings on z and fills child labels from the string
 * table. The dialog helpers create a dialog through that worker, set its fields, and run as
 * coroutines that yield each frame until the dialog object is destroyed. A static list gathers UI
 * objects for bulk destruction, and the remaining methods walk transform hierarchies or decode web
 * response text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class CommonApiBase : CommonUtilBase
{

#region ////////////////////////     明示的に利用する (基本的にどこからアクセスしてもよい)    ////////////////////////

    /// <summary>
    /// デリートキーで削除するUIオブジェクト
    /// </summary>
    private static List<GameObject> DeleteUIList = new List<GameObject>();

    /// <summary>
    /// UIの生成
    /// </summary>
    /// <param name="resoucePath">UIのリソースパス</param>
    public static GameObject CreateUi(string resoucePath)
    {
    // With no parent and no root name, the UI goes under the default root path and an existing
    // object of the same name is reused.
    return CreateUi(null, resoucePath, false);
    }
    public static GameObject CreateUi(string resoucePath, bool multipleOk)
    {
    return CreateUi(null, resoucePath, multipleOk);
    }

    // UIの生成 (ルート指定)
    public static GameObject CreateUi(string uiRootName, string resoucePath)
    {
        return CreateUi(uiRootName, resoucePath, false);
    }
    public static GameObject CreateUi(string uiRootName, string resoucePath, bool multipleOk)
    {
        return CreateUi(null, uiRootName, resoucePath, multipleOk);
    }
    /// <summary>
    /// Parent lookup order is parentObj first, then the object at uiRootName (default GameSystem/UI
    /// Root (2D)), then any UIRoot from FindUnityGameObject. uiRootName is consulted only when
    /// parentObj is null.
    /// </summary>
    public static GameObject CreateUi(GameObject parentObj, string uiRootName, string resoucePath, bool multipleOk)
    {
        GameObject uiRootOrg = parentObj;
        if (uiRootOrg == null)
        {
            uiRootName = uiRootName != null ? uiRootName : "GameSystem/UI Root (2D)";
            uiRootOrg = GameObject.Find(uiRootName);
        }
        if (uiRootOrg == null)
        {
            uiRootOrg = FindUnityGameObject<UIRoot>();
        }
        // resoucePath must name a loadable prefab, because uiRes.name is read straight away and a
        // failed Resources.Load returns null.
        UnityEngine.Object uiRes = Resources.Load(resoucePath);
        // When multipleOk is false, an active scene object whose name equals the prefab name is
        // returned instead of a new copy, but it is still moved forward and relabelled below.
        // GameObject.Find sees only active objects, so an inactive one does not stop a new copy.
        GameObject initObj = multipleOk ? null : GameObject.Find(uiRes.name);
        if (initObj == null)
        {
            initObj = (GameObject)UnityEngine.Object.Instantiate(uiRes);
            if (initObj.layer != AvabelLayerMask.inst.UI)
            {
            }
            // Local scale, position and rotation are saved before reparenting and written back
            // after it. Assigning transform.parent keeps the world transform, which would
            // otherwise change these local values.
            Vector3 orgLocalScale = initObj.transform.localScale;
            Vector3 orgLocalPosition = initObj.transform.localPosition;
            Vector3 orgLocalEuler = initObj.transform.localEulerAngles;

            initObj.name = uiRes.name;
            initObj.transform.parent = uiRootOrg.transform;
            initObj.transform.localScale = orgLocalScale;
            initObj.transform.localPosition = orgLocalPosition;
            initObj.transform.localEulerAngles = orgLocalEuler;
        }

        // 追加したUIのZ座標を他のUIからズラした位置に配置。
        float minZ = 0;
        bool isSkip;
        foreach (object obj in uiRootOrg.transform)
        {
            isSkip = false;
            if ((obj as Transform).gameObject == initObj)
            {
                isSkip = true;
            }
            else if ((obj as Transform).gameObject.name == "ConnectingDialog")
            {
                // コネクティングダイアログはスキップ
                isSkip = true;
            }

            if (!isSkip)
            {
                minZ = Mathf.Min(minZ, (obj as Transform).localPosition.z);
            }
        }
        // minZに追加分(3)をひいてUIの前面に配置
        Vector3 appendLocalPosition = initObj.transform.localPosition;
        appendLocalPosition.z = minZ - 3.0f;
        initObj.transform.localPosition = appendLocalPosition;

        // UIの文字列を置き換える
        var uiChildArray = UIUtil.GetUiChildList(initObj);
        foreach (var uiChild in uiChildArray)
        {
            string stringTableKey = string.Format("@{0}/{1}", uiRes.name, uiChild.name);
            string wordingString;
            if (StringTable.WordingDataDictionary.TryGetValue(StringTable.GetDefined(stringTableKey), out wordingString))
            {
                UIUtil.SetUiChildStringValue(initObj, uiChild.name, wordingString);
            }
        }
        return initObj;
    }

    /// <summary>
    /// Same parenting, reuse and z placement as the path-based worker, but it takes an already
    /// loaded prefab and has no root-name parameter. It does not skip ConnectingDialog when finding
    /// minZ and applies no string-table wording.
    /// </summary>
    public static GameObject CreateUi(GameObject parentObj, GameObject uiPrefab, bool multipleOk)
    {
        GameObject uiRootOrg = parentObj;
        if (uiRootOrg == null)
        {
            string uiRootName = "GameSystem/UI Root (2D)";
            uiRootOrg = GameObject.Find(uiRootName);
        }
        if (uiRootOrg == null)
        {
            uiRootOrg = FindUnityGameObject<UIRoot>();
        }
        GameObject initObj = multipleOk ? null : GameObject.Find(uiPrefab.name);
        if (initObj == null)
        {
            initObj = UnityEngine.Object.Instantiate(uiPrefab);
            Vector3 orgLocalScale = initObj.transform.localScale;
            Vector3 orgLocalPosition = initObj.transform.localPosition;
            Vector3 orgLocalEuler = initObj.transform.localEulerAngles;

            initObj.name = uiPrefab.name;
            initObj.transform.parent = uiRootOrg.transform;
            initObj.transform.localScale = orgLocalScale;
            initObj.transform.localPosition = orgLocalPosition;
            initObj.transform.localEulerAngles = orgLocalEuler;
        }

        // 追加したUIのZ座標を他のUIからズラした位置に配置。
        float minZ = 0;
        foreach (object obj in uiRootOrg.transform)
        {
            if ((obj as Transform).gameObject == initObj)
            {
                continue;
            }
            minZ = Mathf.Min(minZ, (obj as Transform).localPosition.z);
        }
        // minZに追加分(3)をひいてUIの前面に配置
        Vector3 appendLocalPosition = initObj.transform.localPosition;
        appendLocalPosition.z = minZ - 3.0f;
        initObj.transform.localPosition = appendLocalPosition;

        return initObj;
    }

    /// <summary>
    /// Attaches with worldPositionStays false, so the prefab's local position, rotation and scale
    /// are kept under in_parent. No reuse, z shift or wording is applied.
    /// </summary>
    public static GameObject CreatePreUI(GameObject uiPre, Transform in_parent)
    {
    GameObject ret = UnityEngine.Object.Instantiate(uiPre);
    ret.transform.SetParent (in_parent, false);

    return ret;
    }

    // Generalコンポーネント経由でボタンのハンドラを取得可能にする
    public static GameObject CreateGeneralUi(Action<GameObject, GameObject> handler, string path)
    {
        return CreateGeneralUi(handler, null, path);
    }

    /// <summary>
    /// CreateUi runs with multipleOk false, so an open panel with the prefab's name is reused and
    /// its onClickAction is replaced by handler. A GeneralPanelControl is added only when the panel
    /// lacks one.
    /// </summary>
    public static GameObject CreateGeneralUi(Action<GameObject, GameObject> handler, string root, string path)
    {
        GameObject panel = CreateUi(root, path);
    
        GeneralPanelControl control = panel.GetComponent<GeneralPanelControl>();
        if (control == null)
        {
            control = panel.AddComponent<GeneralPanelControl>();
        }
        control.onClickAction = handler;
        return panel;
    }
    
    
    /// <summary>
    /// メッセージボックスの表示
    /// </summary>
    public static Coroutine AlertBoxStart(string message) { return CommonUtilBase.StartCoroutine(MessageBoxTask(null, message, true)); }
    /// <summary>
    /// Alert variants are modal and message variants default to non-modal. Each runs MessageBoxTask
    /// through CommonUtilBase.StartCoroutine and returns the Coroutine, so callers can yield on it.
    /// </summary>
    public static Coroutine AlertBoxStart(Action act, string message) { return CommonUtilBase.StartCoroutine(MessageBoxTask(act, message, true)); }
    public static Coroutine MessageBoxStart(string message) { return CommonUtilBase.StartCoroutine(MessageBoxTask(null, message, false)); }
    public static Coroutine MessageBoxStart(string message, bool isModal) { return CommonUtilBase.StartCoroutine(MessageBoxTask(null, message, isModal)); }
    public static Coroutine MessageBoxStart(Action act, string title, string message, bool isModal) { return CommonUtilBase.StartCoroutine(MessageBoxTask(act, title, message, isModal)); }
    public static Coroutine MessageBoxStart(Action act, string message) { return CommonUtilBase.StartCoroutine(MessageBoxTask(act, message, false)); }
    /// <summary>
    /// The shorter task overloads fill in an empty title, the AnchorCenter parent, no OK label and
    /// no background height, then defer to the full overload.
    /// </summary>
    public static IEnumerator MessageBoxTask(Action act, string message, bool isModal)
    {
        return MessageBoxTask(act, string.Empty, message, isModal);
    }
    public static IEnumerator MessageBoxTask(Action act, string title, string message, bool isModal)
    {
        return MessageBoxTask(act, title, message, isModal, GameSystemBase.AnchorCenter.gameObject);
    }
    public static IEnumerator MessageBoxTask(Action act, string title, string message, bool isModal, GameObject parentObj)
    {
        return MessageBoxTask(act, title, message, null, isModal, parentObj, null);
    }
    /// <summary>
    /// Each call creates a new one-button YesNoDialog (multipleOk true) under parentObj, or under
    /// AnchorCenter when parentObj is null. The root name passed to CreateUi is consulted only if
    /// that parent is missing.
    /// </summary>
    public static IEnumerator MessageBoxTask(Action act, string title, string message, string okLabel, bool isModal, GameObject parentObj, float? msgBgHeight, bool backKeyEnable = false)
    {
        if (parentObj == null)
        {
            parentObj = GameSystemBase.AnchorCenter.gameObject;;
        }
        YesNoDialogControl dialog = CreateUi(parentObj, "UI Root (2D)", "ui/YesNoDialog", true).GetComponentInChildren<YesNoDialogControl>();
        dialog.buttonCount = 1;
        dialog.message = message;
        dialog.title = title;
        dialog.isModal = isModal;
        dialog.isCenteringOnStart = true;
        dialog.BackKeyEnable = backKeyEnable;

        if (msgBgHeight.HasValue)
        {
            dialog.messageBgHeight = msgBgHeight.Value;
        }

        dialog.okButtonTextOnStart = okLabel;

        // act takes no argument, so it is wrapped to ignore the dialog's bool result. When act is
        // null, dialog.action is left untouched.
        if(act != null)
        {
            dialog.action = ((bool val)=>{
                act();
            });
        }

        // waitAct
        while (dialog)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Builds the same one-button dialog but returns at once without waiting. Unlike
    /// MessageBoxTask, it always uses AnchorCenter and sets no OK label, height, back-key flag or
    /// isCenteringOnStart.
    /// </summary>
    public static GameObject MessageBoxCreate(Action act, string message, bool isModal)
    {
        YesNoDialogControl dialog = CreateUi(GameSystemBase.AnchorCenter.gameObject, "UI Root (2D)", "ui/YesNoDialog", true).GetComponentInChildren<YesNoDialogControl>();
        dialog.buttonCount = 1;
        dialog.message = message;
        dialog.title = string.Empty;
        dialog.isModal = isModal;
        if (act != null)
        {
            dialog.action = ((bool val) =>
            {
                act();
            });
        }
        return dialog.gameObject;
    }

    /// <summary>
    /// Yes/No対応ダイアログの表示
    /// </summary>
    public static Coroutine YesNoDialogStart(Action<bool> act, string message) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, null, message, false)); }
    /// <summary>
    /// Overloads without labels end up with Yes and No. Those without a title pass null, which the
    /// full task turns into an empty string, and every overload here passes backKeyEnable as false.
    /// </summary>
    public static Coroutine YesNoDialogStart(Action<bool> act, string message, bool isModal) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, null, message, isModal)); }
    public static Coroutine YesNoDialogStart(Action<bool> act, string title, string message) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, title, message, false)); }
    public static Coroutine YesNoDialogStart(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, title, message, yesLabel, noLabel, isModal, null)); }
    public static Coroutine YesNoDialogStart(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal, GameObject parentObj) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, title, message, yesLabel, noLabel, isModal, parentObj)); }
    public static Coroutine YesNoDialogStart(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal, GameObject parentObj, float? msgBgHeight, UIWidget.Pivot? msg_pivot) { return CommonUtilBase.StartCoroutine(YesNoDialogTask(act, title, message, yesLabel, noLabel, isModal, parentObj, msgBgHeight, msg_pivot, false)); }
    public static IEnumerator YesNoDialogTask(Action<bool> act, string message)
    {
        return YesNoDialogTask(act, null, message, false);
    }
    public static IEnumerator YesNoDialogTask(Action<bool> act, string title, string message, bool isModal)
    {
        return YesNoDialogTask(act, title, message, "Yes", "No", isModal, null);
    }
    public static IEnumerator YesNoDialogTask(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal, GameObject parentObj)
    {
        return YesNoDialogTask(act, title, message, yesLabel, noLabel, isModal, parentObj, null);
    }
    public static IEnumerator YesNoDialogTask(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal, GameObject parentObj, float? msgBgHeight)
    {
        return YesNoDialogTask(act, title, message, yesLabel, noLabel, isModal, parentObj, msgBgHeight, null, false);
    }
    // backKeyActionは、Backボタン押下時の動作指定(デフォルトtrue)
    public static IEnumerator YesNoDialogTask(Action<bool> act, string title, string message, string yesLabel, string noLabel, bool isModal, GameObject parentObj, float? msgBgHeight, UIWidget.Pivot? msg_pivot, bool backKeyEnable, bool backKeyAction = true)
    {
        if (parentObj == null)
        {
            parentObj = GameSystemBase.AnchorCenter.gameObject;;
        }
        YesNoDialogControl dialog = CreateUi(parentObj, "UI Root (2D)", "ui/YesNoDialog", true).GetComponentInChildren<YesNoDialogControl>();
        dialog.message = message;
        dialog.title = title != null ? title : string.Empty;
        dialog.action = act;
        dialog.isModal = isModal;
        dialog.isCenteringOnStart = true;
        dialog.msgPivot = msg_pivot;

        if (msgBgHeight.HasValue)
        {
            dialog.messageBgHeight = msgBgHeight.Value;
        }

        dialog.BackKeyEnable = backKeyEnable;
        dialog.BackKeyAction = backKeyAction;
        dialog.SetButtonText(yesLabel, noLabel);
        dialog.UpdateButtonPosition();

        // waitAct
        while (dialog)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Input付きダイアログの表示
    /// </summary>
    public static Coroutine InputTextStart(Action<string> act, string message, string text)
    {
        return CommonUtilBase.StartCoroutine(InputTextTask(act, message, text));
    }
    /// <summary>
    /// Uses multipleOk false, so an open InputTextBox is reused and its message, action and text
    /// are overwritten. The parent is found by the name UI Root (2D), with any UIRoot as fallback.
    /// </summary>
    public static IEnumerator InputTextTask(Action<string> act, string message, string text)
    {

        TextInputControl dialog = CreateUi("UI Root (2D)", "ui/InputTextBox").GetComponentInChildren<TextInputControl>();
        dialog.message = message;
        dialog.title = string.Empty;
        dialog.action = act;
        dialog.inputText = text;

        // waitAct
        while (dialog)
        {
        yield return null;
        }
    }

    /// <summary>
    /// Input付きダイアログの表示
    /// </summary>
    public static Coroutine InputDialogStart(Action<bool, string> act, string title, string message, string okLabel, string cancelLabel, int inputMaxChars, string initSelVal, UIInput.KeyboardType keyboardType, float? msgBgHeight, GameObject parent = null)
    {
        return CommonUtilBase.StartCoroutine(InputDialogTask(act, title, message, okLabel, cancelLabel, inputMaxChars, initSelVal, keyboardType, msgBgHeight, parent));
    }
    /// <summary>
    /// parent may be null, in which case the name lookup and then the UIRoot fallback apply.
    /// multipleOk is false, so a second call while the dialog is open reconfigures that same
    /// dialog, and both coroutines then wait on it.
    /// </summary>
    public static IEnumerator InputDialogTask(Action<bool, string> act, string title, string message, string okLabel, string cancelLabel, int inputMaxChars, string initSelVal, UIInput.KeyboardType keyboardType, float? msgBgHeight, GameObject parent)
    {

        InputDialogControl dialog = CreateUi(parent, "UI Root (2D)", "ui/InputDialog", false).GetComponentInChildren<InputDialogControl>();
        dialog.action = act;
        dialog.title = title;
        dialog.message = message;
        if (msgBgHeight.HasValue)
        {
            dialog.messageBgHeight = msgBgHeight.Value;
        }
        dialog.inputMaxChars = inputMaxChars;
        dialog.inputText = initSelVal;
        dialog.inputKeyboardType = keyboardType;

        dialog.SetButtonText(okLabel, cancelLabel);

        // waitAct
        while (dialog)
        {
            yield return null;
        }
    }
    public static void AddDeleteUIObject(GameObject UIObject) { 
        DeleteUIList.Add(UIObject);
    }
    /// <summary>
    /// Destroys each registered object and then empties the list. Unity's Destroy takes effect
    /// later in the frame, so the objects still exist until then.
    /// </summary>
    public static void AllDeleteUIObject(){ 
        for(int i=0; i<DeleteUIList.Count; i++)
        {
            UnityEngine.Object.Destroy(DeleteUIList[i].gameObject);
            UnityEngine.Object.Destroy(DeleteUIList[i]);
            DeleteUIList[i] = null;
        }
        DeleteUIList.TrimExcess();
        DeleteUIList.Clear();
    }

    /// <summary>
    /// UISpriteの色変更
    /// </summary>
    public static void ChangeBarColor(UISprite sprite, bool is_selected)
    {
        // Unselected bars use the black frame with a white, untinted color. Selected bars switch
        // to the white frame tinted with the given Color32.
        string frame_string_name = "windowFrameBlack";
        Color frame_color = Color.white;
        if (is_selected)
        {
            frame_string_name = "windowFrameWhite";
            frame_color = new Color32(84, 255, 0, 80);
        }
        sprite.spriteName = frame_string_name;
        sprite.color = frame_color;
        return;
    }

    /// <summary>
    /// 引数のゲームオブジェクトとそれ以下の「layer」を変更する
    /// </summary>
    public static void SetLayer(Transform transform, int layer)
    {
        // Sets the layer on transform and then on every descendant, depth first. Children are
        // visited from the last index down, which does not change the result, since each gets the
        // same layer.
        transform.gameObject.layer = layer;
        for (int i = transform.childCount - 1; 0 <= i; i--)
        {
            SetLayer(transform.GetChild(i), layer);
        }
    }

    /// <summary>
    /// 引数のゲームオブジェクトの子を再帰的に辿ってアクションを起こす
    /// </summary>
    public static void DoActionRecursivelyChildren(Action<Transform> action, Transform transform)
    {
        // Visits descendants only, not transform itself. Each child gets action before its own
        // children, last child first; for example, a root with children A and B, where A has a
        // child A1, visits B, then A, then A1.
        for (int i = transform.childCount - 1; 0 <= i; i--)
        {
            Transform childTransform = transform.GetChild(i);
            action(childTransform);
            DoActionRecursivelyChildren(action, childTransform);
        }
    }

    /// <summary>
    /// 引数のゲームオブジェクトの親を遡ってアクションを起こす
    /// </summary>
    public static void DoActionRecursivelyParent(Action<Transform> action, Transform transform)
    {
        // Calls action on each ancestor, from the direct parent up to the scene root, but not on
        // transform itself. A root object triggers no calls.
        Transform parentTransform = transform.parent;
        if (parentTransform == null)
        {
            return;
        }
        action(parentTransform);
        DoActionRecursivelyParent(action, parentTransform);
    }

    public static string GetWebAPIResponseText(string text)
    {
        // Backslashes become percent signs before Uri.UnescapeDataString, so backslash hex escapes
        // decode like percent escapes: a\2Fb becomes a%2Fb and then a/b. Existing %-sequences are
        // unescaped too. Afterwards every (br) becomes a newline.
        string result = text.Replace("\\", "%"); result = System.Uri.UnescapeDataString(result);
        result = result.Replace("(br)", "\n");

        return result;
    }

#endregion
}
