// The host's part, which the Unity editor and player do for the real game: builds the first
// scene with its panel prefabs, runs the engine stand-in's frame loop and reads the player's
// presses as typed commands. Art is blank placeholders.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Five frames first (0.1 s at 0.02 s each) let the scene's Awake and Start run before any
    /// command. After that, each console line is one command until the game quits, input ends or
    /// the line reads quit.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        Engine.Advance(0.1f);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line);
        }
    }

    /// <summary>The first scene as the editor held it; the scene's objects wake in order once all are set.</summary>
    public static void BuildScene()
    {
        // Everything is built under an inactive root, so no behaviour wakes while its fields are
        // still being filled.
        Transform scene = new GameObject("Scene").transform;
        scene.gameObject.SetActive(false);
        // Prefabs is a separate root that is never detached and stays inactive, so the panels
        // under it serve only as templates for UImgr to copy.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        var root = new GameObject("UImgr");
        root.transform.SetParent(scene);
        UImgr ui = root.AddComponent<UImgr>();
        LoadingPanelMgr loading = Make<LoadingPanelMgr>("LoadingPanel", prefabs);
        loading.schduleImage.sizeDelta = new Vector2(600f, 20f);
        loading.tips = new[] { "点击开始游戏进入选角", "每天登录可领七日奖励" };
        loading.imgNames = new[] { "loading1", "loading2" };
        LoginPanelMgr login = Make<LoginPanelMgr>("LoginPanel", prefabs);
        login.btnStartGame.transform.localPosition = new Vector3(400f, -200f, 0f);
        login.btnStartGame.SetActive(false);
        login.btnMenu.AddComponent<Image>();
        Fill(login.btnMenu.AddComponent<MenuFunc>());
        Transform menu = login.btnMenu.transform;
        foreach (string button in new[] { "btnHelp", "btnAbout", "btnCDK", "btnActivity", "btnMailbox" })
        {
            new GameObject(button).transform.SetParent(menu);
        }
        // This loop covers every child of the menu button, including the placeholders that Fill
        // made for MenuFunc, not just the five entries, and starts them all at zero scale.
        for (int i = 0; i < menu.childCount; i++)
        {
            menu.GetChild(i).localScale = Vector3.zero;
        }
        // These fields point at the inactive prefab objects; a panel reaches the screen only as a
        // copy.
        ui.uipanels = new UIPanels
        {
            loadingPanel = loading.gameObject,
            loginPanel = login.gameObject,
            oneYuanPanel = Make<OneYuanPanel>("OneYuanPanel", prefabs).gameObject,
            selectRolePanel = Make<SelectRolePanelMgr>("SelectRolePanel", prefabs).gameObject,
            sevenDaysAwardPanel = Make<SevenDaysAwardPanel>("SevenDaysAwardPanel", prefabs).gameObject,
            banHaoPanel = Make<BanHaoPanel>("BanHaoPanel", prefabs).gameObject,
            helpPanel = Make<HelpPanel>("HelpPanel", prefabs).gameObject,
            aboutPanel = Make<AboutPanel>("AboutPanel", prefabs).gameObject,
            cdkPanel = Make<CDKPanel>("CDKPanel", prefabs).gameObject,
            gainThingPanel = Make<GainThingPanel>("GainThingPanel", prefabs).gameObject,
        };

        MusicMgr music = Make<MusicMgr>("MusicMgr", scene);
        music.audioSource = new[] { Make<AudioSource>("BGM", music.transform), Make<AudioSource>("Sound", music.transform) };
        // Twenty-four placeholder clips named ui0 to ui23, in index order.
        music.audioClipsUI = Enumerable.Range(0, 24).Select(i => Resources.Load<AudioClip>("ui" + i)).ToArray();
        music.audioClipsFight = new AudioClip[0];
        Make<ShowGiftBox>("ShowGiftBox", scene);
        Make<ShowBtUI>("ShowBtUI", scene);
        Make<AllRoleMgr>("AllRoleMgr", scene);
        Make<GameManager>("Managers", scene);
        Make<MessageController>("MessageController", ui.transform).messageText.gameObject.SetActive(false);

        SuccessPanel success = Make<SuccessPanel>("SuccessPanel", ui.transform);
        success.accountData.SetActive(false);
        NumberController counter = success.gameObject.AddComponent<NumberController>();
        Fill(counter);
        counter.numberObjs = new GameObject[8];
        counter.numberParents = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            counter.numberObjs[i] = new GameObject("bit" + i);
            counter.numberObjs[i].transform.SetParent(counter.numberPanel.transform);
            counter.numberObjs[i].SetActive(false);
            counter.numberParents[i] = new GameObject("strip").transform;
            counter.numberParents[i].SetParent(counter.numberObjs[i].transform);
            for (int digit = 0; digit < 10; digit++)
            {
                Transform number = new GameObject(digit.ToString()).transform;
                number.SetParent(counter.numberParents[i]);
                // Digit d sits 50 units below d−1, so 0 is at y 0 and 7 at y −350.
                number.localPosition = new Vector3(0f, -50f * digit, 0f);
            }
        }
        // The press handlers live in the private m_Onpress field, so reflection reads that field
        // and adds SetTestFunc as its listener.
        OnPressEventTrigger press = Make<OnPressEventTrigger>("btnTest", success.transform);
        ((UnityEvent)typeof(OnPressEventTrigger).GetField("m_Onpress", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(press)).AddListener(counter.SetTestFunc);

        // Detaching always takes child 0 because each detach shrinks the list. The objects thus
        // become roots in the order they were built.
        while (scene.childCount > 0)
        {
            scene.GetChild(0).SetParent(null);
        }
        UnityEngine.Object.Destroy(scene.gameObject);
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        T component = go.AddComponent<T>();
        Fill(component);
        return component;
    }

    /// <summary>Fills the component's unset public object fields with placeholder children named after them.</summary>
    static void Fill(Component component)
    {
        // DeclaredOnly leaves fields inherited from base classes unfilled. Only fields whose
        // declared type is GameObject or a Component subclass are touched.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            Type type = field.FieldType;
            if (field.GetValue(component) != null || !(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)))) continue;
            // The child takes the field's name, which is what GameObject.Find matches in the
            // toggle command. A Component field gets a child created with that component; a
            // GameObject field gets a bare child.
            var child = new GameObject(field.Name, type == typeof(GameObject) ? new Type[0] : new[] { type });
            child.transform.SetParent(component.transform);
            field.SetValue(component, type == typeof(GameObject) ? child : (object)child.GetComponent(type));
        }
    }

    /// <summary>One typed command, then a few frames.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so blank lines and repeated spaces are ignored.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            // wait 1.5 advances 75 frames (1.5 / 0.02), then 5 more from the step that ends every
            // command.
            if (words[0] == "wait") Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Engine.Roots.ForEach(root => Show(root.transform, root.name));
            else if (words[0] == "toggle")
            {
                Toggle toggle = GameObject.Find(words[1]).GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
            }
            else Press(words);
            // Every command that succeeds, show included, is followed by 0.1 s of frames; a
            // failing command skips them.
            Engine.Advance(0.1f);
        }
        catch (Exception e)
        {
            // Any failure, such as a missing argument, an unknown object or a game method that
            // throws, is printed and the loop continues.
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>Presses the button wired to Type.Method: the public method on the active component of that type, or the static one.</summary>
    static void Press(string[] words)
    {
        // The type is everything before the last dot, looked up by full name in this program's
        // assembly; the method name is the rest.
        int dot = words[0].LastIndexOf('.');
        Type type = dot < 0 ? null : typeof(Program).Assembly.GetType(words[0].Substring(0, dot));
        if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour))) throw new Exception("unknown command: " + words[0]);
        // GetMethod finds a single public method, instance or static, by name. Overloads make it
        // throw, which shows up as an error.
        MethodInfo method = type.GetMethod(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            ?? throw new Exception("no method " + words[0]);
        // An instance method runs on the component that FindObjectOfType returns; when there is
        // none, the command fails.
        object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new Exception("no active " + type.Name);
        // Each parameter takes the next word, converted with the invariant culture. A missing word
        // gives null, which Invoke turns into the parameter's default, so
        // GainThingPanel.SetOpenSelf 3 5 passes false for the bool. Extra words are ignored.
        object[] args = method.GetParameters()
            .Select((p, i) => i + 1 < words.Length ? Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture) : null).ToArray();
        // DoNotWrapExceptions lets the game method's own exception reach Execute, so its message
        // is printed instead of a reflection wrapper's.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>Stands in for the renderer: prints the active objects.</summary>
    static void Show(Transform t, string path)
    {
        // An inactive object is skipped together with its whole subtree, because the recursion
        // below is never reached.
        if (!t.gameObject.activeSelf) return;
        string line = path + "  pos" + t.localPosition + " scale" + t.localScale;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Toggle toggle = t.GetComponent<Toggle>();
        if (text != null) line += "  text=\"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color);
        if (image != null && image.sprite != null) line += "  sprite=" + image.sprite.name;
        if (toggle != null) line += "  isOn=" + toggle.isOn;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), path + "/" + t.GetChild(i).gameObject.name);
        }
    }
}
