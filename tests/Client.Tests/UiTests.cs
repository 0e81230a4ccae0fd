/*
 * Tests the client's UI helpers against a test engine. The areas covered are creating and reusing
 * UI under the UI root, small GameObject helpers, dialog coroutines, the paging and selection of
 * the bar list, the FPS overlay, and the download cache for loading-screen images. Each test
 * starts with Archive.Start and then shapes prefabs loaded through Resources before the code under
 * test copies them. The test engine is driven by hand, so any check that needs a component to have
 * started or updated comes after an EngineLoop.Frame call. BarListManager is set up through its
 * non-public fields by reflection rather than through a scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class UiTests
{
    /// <summary>
    /// Concrete bar that keeps its selection in a public field and exposes the base class's OnClick
    /// and Remove, so a test can click or drop one bar directly.
    /// </summary>
    public class TestBar : BarBase
    {
        public bool selected;
        public override bool IsSelected { get { return selected; } set { selected = value; } }
        public void Click() { OnClick(); }
        public void Drop() { Remove(); }
    }

    /// <summary>
    /// The cast throws if the asset is not a GameObject. Tests change the loaded prefab itself, so
    /// later copies include those changes. The input-text test adds a child and a component through
    /// two separate loads, which relies on both loads returning the same object.
    /// </summary>
    static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

    /// <summary>
    /// The child's name is what Label and Transform.Find look it up by later.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    static UILabel Label(GameObject root, string name)
    {
        // The true argument includes inactive objects. The root is searched too, and the first
        // label with a matching name wins.
        foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true)) if (label.name == name) return label;
        return null;
    }

    static void Set(object target, string field, object value)
    {
        // Only fields declared on BarListManager are found. A misspelt name makes GetField return
        // null, and the call then throws.
        typeof(BarListManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Waits for the coroutine to finish before calling after, which lets a test see when a
    /// dialog's coroutine has ended.
    /// </summary>
    static IEnumerator Then(Coroutine task, Action after) { yield return task; after(); }

    [Fact]
    public void CreateUiPlacesReusesAndAppliesWording()
    {
        // The second text line binds the Title label under Panel to the key on the first line, so
        // a created Panel shows the key's wording in that label.
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        StringTable.SetTexts(null, "CollectBookUI1\tWorded\n@Panel/Title\tCollectBookUI1");
        GameObject prefab = Prefab("ui/Panel");
        Child<UILabel>(prefab, "Title").text = "prefab";
        Child<UILabel>(prefab, "Other").text = "keep";
        // The prefab is scaled 2 and the root 0.5; the copy must keep the prefab's own local scale
        // of 2.
        prefab.transform.localScale = new Vector3(2, 2, 2);
        GameObject root = GameObject.Find(GameSystem.UI_ROOT_NAME);
        root.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        // The first UI under the root sits at z -3, and its name has no clone suffix.
        GameObject a = CommonApiBase.CreateUi("ui/Panel");
        Assert.Same(root.transform, a.transform.parent);
        Assert.Equal("Panel", a.name);
        Assert.Equal(new Vector3(0, 0, -3), a.transform.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), a.transform.localScale);
        Assert.Equal("Worded", Label(a, "Title").text);
        Assert.Equal("keep", Label(a, "Other").text);
        // The wording is applied only to the copy; the prefab's label keeps its own text.
        Assert.Equal("prefab", Label(prefab, "Title").text);

        // Without the second argument, an existing UI of the same name is returned unchanged.
        // Passing true makes another one a step further forward, at -6.
        Assert.Same(a, CommonApiBase.CreateUi("ui/Panel"));
        Assert.Equal(-3f, a.transform.localPosition.z);
        GameObject b = CommonApiBase.CreateUi("ui/Panel", true);
        Assert.NotSame(a, b);
        Assert.Equal(-6f, b.transform.localPosition.z);
        // The dialog at z -100 is left out of the stacking. The third UI lands at -9, that is
        // three steps of -3, not behind -100.
        new GameObject("ConnectingDialog").transform.parent = root.transform;
        root.transform.Find("ConnectingDialog").localPosition = new Vector3(0, 0, -100);
        Assert.Equal(-9f, CommonApiBase.CreateUi("ui/Other").transform.localPosition.z);

        // Other overloads: an explicit parent, a parent found by name, a name that is not found
        // (which falls back to the root), and a prefab object given directly.
        GameObject parent = new GameObject("Parent");
        Assert.Same(parent.transform, CommonApiBase.CreateUi(parent, null, "ui/P", false).transform.parent);
        GameObject named = new GameObject("Named");
        Assert.Same(named.transform, CommonApiBase.CreateUi("Named", "ui/N").transform.parent);
        Assert.Same(root.transform, CommonApiBase.CreateUi("Missing", "ui/M").transform.parent);
        // The parent already holds one UI at -3, so this one goes to -6. A UI built from a prefab
        // object keeps the prefab's label text.
        GameObject byPrefab = CommonApiBase.CreateUi(parent, prefab, true);
        Assert.Equal(-6f, byPrefab.transform.localPosition.z);
        Assert.Equal("prefab", Label(byPrefab, "Title").text);

        prefab.transform.localPosition = new Vector3(1, 2, 3);
        // Unlike CreateUi, CreatePreUI keeps the prefab's local position instead of a stacked
        // depth.
        GameObject pre = CommonApiBase.CreatePreUI(prefab, root.transform);
        Assert.Same(root.transform, pre.transform.parent);
        Assert.Equal(new Vector3(1, 2, 3), pre.transform.localPosition);
    }

    [Fact]
    public void HelpersDeleteColourLayerWalkAndDecode()
    {
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        GameObject top = new GameObject("Top");
        UISprite sprite = Child<UISprite>(top, "Mid");
        GameObject leaf = Child<UILabel>(sprite.gameObject, "Leaf").gameObject;
        Child<UILabel>(top, "Side");

        // true gives the white frame sprite at alpha 80/255; false gives the black frame with
        // opaque white.
        CommonApiBase.ChangeBarColor(sprite, true);
        Assert.Equal("windowFrameWhite", sprite.spriteName);
        Assert.Equal(80f / 255f, sprite.color.a, 3);
        CommonApiBase.ChangeBarColor(sprite, false);
        Assert.Equal("windowFrameBlack", sprite.spriteName);
        Assert.Equal(Color.white, sprite.color);

        // The given transform and its descendants change layer; the parent keeps layer 0.
        CommonApiBase.SetLayer(sprite.transform, 5);
        Assert.Equal(new[] { 0, 5, 5 }, new[] { top.layer, sprite.gameObject.layer, leaf.layer });

        List<string> seen = new List<string>();
        // The starting transform is left out, and children come in the order Side, Mid, Leaf. A
        // change in traversal order breaks this assertion.
        CommonApiBase.DoActionRecursivelyChildren(t => seen.Add(t.name), top.transform);
        Assert.Equal(new[] { "Side", "Mid", "Leaf" }, seen);
        seen.Clear();
        // Walks upward from the leaf's parent to the top, excluding the leaf.
        CommonApiBase.DoActionRecursivelyParent(t => seen.Add(t.name), leaf.transform);
        Assert.Equal(new[] { "Mid", "Top" }, seen);

        // The registered objects are destroyed together with their children. Unity's == reports a
        // destroyed object as null.
        CommonApiBase.AddDeleteUIObject(top);
        CommonApiBase.AddDeleteUIObject(new GameObject("Second"));
        CommonApiBase.AllDeleteUIObject();
        Assert.True(top == null && leaf == null && GameObject.Find("Second") == null);

        // \20 becomes a space, and both "(br)" and its percent-encoded form become newlines.
        Assert.Equal("a b\nc\n", CommonApiBase.GetWebAPIResponseText("a\\20b(br)c%28br%29"));
    }

    [Fact]
    public void DialogTasksAnswerAndEndWhenAButtonIsPressed()
    {
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        // The prefab gets the controller plus the named children it looks up, so the copies the
        // dialog code makes can find them.
        GameObject yesNo = Prefab("ui/YesNoDialog");
        yesNo.AddComponent<YesNoDialogControl>();
        Child<UILabel>(yesNo, "Message");
        Child<UILabel>(yesNo, "YesLabel");
        Child<UILabel>(yesNo, "NoLabel");
        Child<UISprite>(yesNo, "NoButton");

        bool? answer = null;
        bool ended = false;
        // answer receives the button result; Then sets ended only after the dialog coroutine has
        // completed.
        CommonUtilBase.StartCoroutine(Then(CommonApiBase.YesNoDialogStart(v => answer = v, "T", "Sure?"), () => ended = true));
        YesNoDialogControl dialog = GameSystemBase.AnchorCenter.GetComponentInChildren<YesNoDialogControl>();
        EngineLoop.Frame();
        Assert.Equal("Sure?", Label(dialog.gameObject, "Message").text);
        // Only a title and a message were given, so the No label shows its default text and the No
        // button stays visible.
        Assert.Equal("No", Label(dialog.gameObject, "NoLabel").text);
        Assert.True(dialog.transform.Find("NoButton").gameObject.activeSelf);
        // The back key is not enabled on this dialog, so nothing closes and the coroutine keeps
        // waiting.
        dialog.OnBackKey();
        Assert.False(ended || dialog == null);
        // Clicking No passes false, destroys the dialog, and lets the coroutine finish after the
        // next frame.
        dialog.OnClickNo();
        EngineLoop.Frame();
        Assert.True(answer == false && dialog == null && ended);

        bool okPressed = false;
        // Two message boxes stack in depth, and the second sits at -6. After a frame, the first
        // box has no No button.
        CommonApiBase.MessageBoxStart(() => okPressed = true, "Title", "Hello", true);
        CommonApiBase.MessageBoxStart("second");
        YesNoDialogControl[] boxes = GameSystemBase.AnchorCenter.GetComponentsInChildren<YesNoDialogControl>();
        Assert.Equal(2, boxes.Length);
        Assert.Equal(-6f, boxes[1].transform.localPosition.z);
        EngineLoop.Frame();
        Assert.False(boxes[0].transform.Find("NoButton").gameObject.activeSelf);
        // With the back key enabled, it acts as OK: the callback runs and the box is destroyed.
        boxes[0].BackKeyEnable = true;
        boxes[0].OnBackKey();
        Assert.True(okPressed && boxes[0] == null);

        GameObject input = Prefab("ui/InputDialog");
        input.AddComponent<InputDialogControl>();
        Child<UIInput>(input, "Field");
        string typed = null;
        // The maximum length 8, the initial text and the number pad keyboard reach the field after
        // a frame. OK passes true and the field's text, which concatenate to "Truetyped".
        CommonApiBase.InputDialogStart((ok, text) => typed = ok + text, "T", "M", "OK", "Cancel", 8, "init", UIInput.KeyboardType.NumberPad, null);
        UIInput field = GameObject.Find("InputDialog").GetComponentInChildren<UIInput>();
        EngineLoop.Frame();
        Assert.Equal("init", field.text);
        Assert.Equal(8, field.maxChars);
        Assert.Equal(UIInput.KeyboardType.NumberPad, field.type);
        field.text = "typed";
        field.transform.parent.GetComponent<InputDialogControl>().OnClickOk();
        Assert.Equal("Truetyped", typed);

        Child<UIInput>(Prefab("ui/InputTextBox"), "Field");
        Prefab("ui/InputTextBox").AddComponent<TextInputControl>();
        // A second call while the box is open reuses it. The field shows the newer text, OK
        // reports through the newer callback, and then the box is removed.
        CommonApiBase.InputTextStart(t => typed = t, "M", "first");
        CommonApiBase.InputTextStart(t => typed = "second:" + t, "M", "again");
        TextInputControl box = GameObject.Find("InputTextBox").GetComponentInChildren<TextInputControl>();
        EngineLoop.Frame();
        Assert.Equal("again", box.GetComponentInChildren<UIInput>().text);
        box.OnClickOk();
        Assert.Equal("second:again", typed);
        Assert.Null(GameObject.Find("InputTextBox"));

        GameObject panel = null, button = null;
        // The button click reaches the callback passed to the second call, with the panel and the
        // clicked button.
        CommonApiBase.CreateGeneralUi((p, b) => { panel = null; }, "ui/General");
        GameObject general = CommonApiBase.CreateGeneralUi((p, b) => { panel = p; button = b; }, "ui/General");
        general.GetComponent<GeneralPanelControl>().OnButtonClick(ButtonOf(general));
        Assert.Same(general, panel);
        Assert.Equal("Button", button.name);
    }

    /// <summary>
    /// Makes a child named Button on the panel to stand in for the clicked object.
    /// </summary>
    static GameObject ButtonOf(GameObject general)
    {
        GameObject b = new GameObject("Button");
        b.transform.parent = general.transform;
        return b;
    }

    /// <summary>
    /// Bars are 60 units apart. maxBars is the number per page, and 0 shows every item, as the
    /// multi-select list shows. maxSelect limits how many bars can be selected. An existing TestBar
    /// on the bar prefab is reused instead of adding a second one. One frame runs so the created
    /// list can start.
    /// </summary>
    static BarListManager BarList(string path, int maxBars, int maxSelect, bool paged)
    {
        GameObject prefab = Prefab(path);
        BarListManager list = prefab.AddComponent<BarListManager>();
        Set(list, "m_height_interval", 60f);
        Set(list, "m_max_bar_count", maxBars);
        Set(list, "m_max_select_count", maxSelect);
        Set(list, "m_scroll_bar", prefab.AddComponent<UIScrollBar>());
        if (paged) Set(list, "m_bar_page_control", prefab.AddComponent<BarPageControl>());
        list.bar_prefab = Prefab("ui/Bar").GetComponent<TestBar>() ?? Prefab("ui/Bar").AddComponent<TestBar>();
        BarListManager made = CommonApiBase.CreateUi(path).GetComponent<BarListManager>();
        EngineLoop.Frame();
        return made;
    }

    static TestBar[] Bars(BarListManager list)
    {
        // The shown bars, in the order GetFocusObjects gives them.
        return Array.ConvertAll(list.GetFocusObjects(), o => o.GetComponent<TestBar>());
    }

    /// <summary>
    /// For example, "abc" when the first page of a three-bar list shows a, b and c.
    /// </summary>
    static string Metas(BarListManager list) { return string.Concat(Array.ConvertAll(Bars(list), b => (string)b.MetaData)); }

    [Fact]
    public void BarListPagesSelectsClicksAndPullsItemsIn()
    {
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        BarListManager list = BarList("ui/Paged", 3, 1, true);
        BarPageControl page = list.GetComponent<BarPageControl>();
        UIScrollBar scroll = list.GetComponentInChildren<UIScrollBar>();
        // Seven items at three per page make three pages. The third bar sits at y -120, which is 2
        // × -60.
        object[] items = { "a", "b", "c", "d", "e", "f", "g" };
        list.meta_datas = items;
        Assert.Equal(3, page.MaxPage);
        Assert.Equal("abc", Metas(list));
        Assert.Equal(-120f, Bars(list)[2].transform.localPosition.y);

        BarBase clicked = null;
        // With one allowed selection, a click selects only the clicked bar and reports it to the
        // click action.
        list.SetBarClickAction(b => clicked = b);
        Bars(list)[1].Click();
        Assert.Same(Bars(list)[1], clicked);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(Bars(list), b => b.IsSelected));

        // Changing page resets the scroll value from 0.5 to 0, and page 3 shows only g.
        scroll.scrollValue = 0.5f;
        page.ChangePage(3);
        Assert.Equal("g", Metas(list));
        Assert.Equal(0f, scroll.scrollValue);
        // With five items there are two pages, so the current page drops from 3 to 2 and shows d
        // and e.
        list.meta_datas = new object[] { "a", "b", "c", "d", "e" };
        Assert.Equal(2, page.NowPage);
        Assert.Equal("de", Metas(list));
        Assert.Equal(1f, scroll.scrollValue);

        // BarClick takes an index into all items. Index 0 is not on the shown page and index 5 is
        // past the end, so neither selects anything. Index 4 (e) clicks the second shown bar.
        list.BarClick(0);
        list.BarClick(5);
        Assert.Equal(0, list.selected_count);
        list.BarClick(4);
        Assert.Same(Bars(list)[1], clicked);
        UIFocusableComponent focus = list.gameObject.AddComponent<UIFocusableComponent>();
        list.SetForcusComponent(focus);
        // Selects the first shown bar and moves the focus component's selection onto it.
        list.FirstBarClick();
        Assert.Same(Bars(list)[0].gameObject, focus.selectedObject);
        Assert.Equal(new[] { true, false }, Array.ConvertAll(Bars(list), b => b.IsSelected));

        // All five bars show. Clicks past the limit of two select nothing, and clicking a selected
        // bar clears it, leaving one.
        BarListManager multi = BarList("ui/Multi", 0, 2, false);
        multi.meta_datas = new object[] { "a", "b", "c", "d", "e" };
        TestBar[] bars = Bars(multi);
        Assert.Equal(5, bars.Length);
        foreach (TestBar bar in bars) bar.Click();
        Assert.Equal(2, multi.selected_count);
        bars[0].Click();
        Assert.Equal(1, multi.selected_count);
        multi.ResetSelectedFlags();
        Assert.True(Array.TrueForAll(bars, b => !b.IsSelected));

        BarListManager shrinking = BarList("ui/Shrink", 3, 1, false);
        shrinking.meta_datas = new object[] { "a", "b", "c", "d" };
        Bars(shrinking)[2].Click();
        // Dropping b pulls d onto the page, so it still shows three bars.
        Bars(shrinking)[1].Drop();
        Assert.Equal("acd", Metas(shrinking));
        // The selection moves with its item.
        shrinking.UpdateBar();
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(Bars(shrinking), b => b.IsSelected));
        Bars(shrinking)[0].Drop();
        Assert.Equal("cd", Metas(shrinking));
        // A second refresh with two items left changes nothing.
        shrinking.UpdateBar();
        Assert.Equal("cd", Metas(shrinking));
    }

    [Fact]
    public void FpsOverlayShowsMeanFpsAndMemoryAndLeavesWithoutDevelopFlag()
    {
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        GameSystemBase.DevelopFlag = true;
        GameObject obj = new GameObject("FPS");
        GUIText text = obj.AddComponent<GUIText>();
        TestFPSCounter fps = obj.AddComponent<TestFPSCounter>();
        fps.myText = text;
        // Frames of 0.1 s and 0.05 s pass the 0.12 s interval. The shown value is the mean of the
        // per-frame rates, (10 + 20) / 2 = 15.
        fps.updateInterval = 0.12f;
        EngineLoop.Frame(0.1f);
        Assert.Equal(string.Empty, text.text);
        EngineLoop.Frame(0.05f);
        Assert.Equal("15.00 fps", text.text);

        fps.isDisplayedMemory = true;
        // The next 0.05 s frame shows 20.00, which is 1/0.05. With memory shown, the text has
        // eight lines, and the fifth holds the system memory.
        EngineLoop.Frame(0.05f);
        string[] lines = text.text.Split('\n');
        Assert.Equal(8, lines.Length);
        Assert.Equal("20.00 fps", lines[0]);
        Assert.StartsWith("sys_mem:" + string.Format("{0:N0}", SystemInfo.systemMemorySize), lines[4]);
        fps.isDisplayedFPS = false;
        EngineLoop.Frame(0.05f);
        // With the rate hidden, the text after its first character starts with the memory usage.
        Assert.StartsWith("use:", text.text.Substring(1));

        GameSystemBase.DevelopFlag = false;
        // Without the develop flag, the overlay destroys itself on the next frame.
        EngineLoop.Frame();
        Assert.True(obj == null);
    }

    static byte[] Png(int w, int h)
    {
        // Only the first four signature bytes are set. The width and height go in as big-endian
        // 16-bit values ending at offsets 19 and 23, which is all the size checks need.
        byte[] b = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(b, 0);
        b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
        return b;
    }

    [Fact]
    public void LoadingImagesAreFetchedCachedPrunedAndMadeIntoAnAtlas()
    {
        // Port 0 lets the system pick a free loopback port; it is released so HttpListener can
        // take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        List<string> requests = new List<string>();
        HttpListener http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        // Records every requested path. c.png gets a 404 and any other path gets a 640×360 header.
        // The loop runs until the listener is stopped in finally.
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext ctx = await http.GetContextAsync();
                lock (requests) requests.Add(ctx.Request.Url.AbsolutePath);
                if (ctx.Request.Url.AbsolutePath.EndsWith("c.png")) ctx.Response.StatusCode = 404;
                else ctx.Response.OutputStream.Write(Png(640, 360));
                ctx.Response.Close();
            }
        });
        try
        {
            // The cache already holds b.png at 2×2 and a file, old.png, that the settings do not
            // list. The list holds a, an empty URL, b with a progress offset of 7, and c.
            string folder = Archive.NewFolder();
            string cache = Path.Combine(folder, "LoadingImage");
            Directory.CreateDirectory(cache);
            File.WriteAllBytes(Path.Combine(cache, "b.png"), Png(2, 2));
            File.WriteAllText(Path.Combine(cache, "old.png"), "stale");
            File.WriteAllText(Path.Combine(folder, GameSystem.SETTING_FILE_NAME), "<AvabelSetting><ForWindows><LoadingBackImageList>"
                + "<ImageUrlData><ImgUrl>" + url + "img/a.png</ImgUrl></ImageUrlData><ImageUrlData><ImgUrl></ImgUrl></ImageUrlData>"
                + "<ImageUrlData><ImgUrl>" + url + "img/b.png</ImgUrl><mainProgressY>7</mainProgressY></ImageUrlData>"
                + "<ImageUrlData><ImgUrl>" + url + "img/c.png</ImgUrl></ImageUrlData>"
                + "</LoadingBackImageList></ForWindows></AvabelSetting>");
            EngineLoop.Reset();
            // The platform is set to WindowsPlayer before start; the list in the settings sits
            // under ForWindows.
            Application.platform = RuntimePlatform.WindowsPlayer;
            GameSystem system = Host.Start(Archive.Write(folder, new Dictionary<string, byte[]>()), 1);

            // Waits, giving up after 2000, until old.png is pruned. Only a and c are requested: b
            // is already cached and the empty URL is skipped.
            Assert.True(EngineLoop.RunUntil(() => !File.Exists(Path.Combine(cache, "old.png")), 2000));
            Assert.Equal(new[] { "/img/a.png", "/img/c.png" }, requests);
            Assert.Equal(Png(640, 360), File.ReadAllBytes(Path.Combine(cache, "a.png")));
            // A failed download is not cached, so the next start asks again.
            Assert.False(File.Exists(Path.Combine(cache, "c.png")));
            Assert.Equal(Png(2, 2), File.ReadAllBytes(Path.Combine(cache, "b.png")));

            // The choice is random, so the expected height depends on which image came back: b is
            // 2 high and a is 360.
            LoadingImageElement image = system.loadingImageData.GetRandomLoadingImage();
            UIAtlas atlas = image.GetAtlas();
            Texture2D texture = atlas.spriteMaterial.mainTexture;
            Assert.Equal("LoadingBackground", atlas.spriteList[0].name);
            Assert.Equal(texture.width, atlas.spriteList[0].outer.width);
            Assert.Equal(image.main_progress_y == 7 ? 2 : 360, texture.height);
            Assert.False(texture.isReadable);

            // With the cached files gone, there is no image to pick, and the earlier element can
            // no longer build an atlas.
            File.Delete(Path.Combine(cache, "a.png"));
            File.Delete(Path.Combine(cache, "b.png"));
            Assert.Null(system.loadingImageData.GetRandomLoadingImage());
            Assert.Null(image.GetAtlas());
        }
        finally
        {
            http.Stop();
            // Resets the shared settings so later tests do not see this image list.
            AvabelSetting.Instance = new AvabelSetting();
        }
    }
}
