// Stand-in for the Unity engine as the host of the game, which can't be had here: it plays the Unity player's
// part. It lays out in code the scenes (0 Splash, 1 Menu, 2 Game) and the prefabs that the game's scripts look up,
// loads scene 0, shows the screen as text and takes typed commands: show, click X, drag X Y, wait S, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    const string Help = "commands: show | click X | drag X Y | wait S | quit  (X, Y: an #id or a name that show prints; S: seconds)\n";

    public static void Main()
    {
        Boot(0);
        Console.Write(Help);
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Console.Write(Do(line));
    }

    // Starts the engine afresh on a scene, as the host does when the game starts.
    public static void Boot(int scene)
    {
        Engine.Start(Layout, scene);
        // Prefabs are built as ordinary GameObjects, whose constructor adds each one to
        // Engine.roots, unlike Unity's prefab assets, which sit in no scene.
        Prefabs();
    }

    // Runs one typed command and returns what it prints.
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        if (command == "show" && words.Length == 1) return Show();
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // Time moves at a fixed 30 frames per simulated second, not with the real clock as in
            // Unity: wait 0.5 runs Math.Round(15) = 15 frames.
            for (int i = 0; i < Math.Round(seconds * 30); i++) Engine.Frame();
            return "";
        }
        if (!(command == "click" && words.Length == 2 || command == "drag" && words.Length == 3)) return Help;
        var picked = words.Skip(1).Select(Pick).ToList();
        if (picked.Any(p => p.Count != 1))
            return string.Concat(words.Skip(1).Zip(picked, (w, p) => p.Count == 0 ? $"nothing visible is {w}\n" : p.Count > 1 ? $"{p.Count} visible objects are named {w}: use an #id\n" : ""));
        // Unlike Unity's, this event data carries no pointer position, button or drag state.
        var data = new PointerEventData();
        var printed = "";
        if (command == "click")
            ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(picked[0][0], data, (h, d) => h.OnPointerClick((PointerEventData)d));
        else if (ExecuteEvents.GetEventHandler<IDragHandler>(picked[0][0]) is GameObject card)
        {
            // A whole drag runs inside one command before a single frame: begin, one drag step,
            // the drop onto the second object's hierarchy, then the end. In Unity these events
            // come over many frames as the pointer moves.
            ExecuteEvents.Execute<IBeginDragHandler>(card, data, (h, d) => h.OnBeginDrag((PointerEventData)d));
            ExecuteEvents.Execute<IDragHandler>(card, data, (h, d) => h.OnDrag((PointerEventData)d));
            ExecuteEvents.ExecuteHierarchy<IDropHandler>(picked[1][0], data, (h, d) => h.OnDrop((PointerEventData)d));
            ExecuteEvents.Execute<IEndDragHandler>(card, data, (h, d) => h.OnEndDrag((PointerEventData)d));
        }
        else printed = $"{words[1]} can't be dragged\n";
        Engine.Frame();
        return printed;
    }

    // The screen: every visible object (active, and no scale of 0 on it or above it) as an indented tree.
    static IEnumerable<(GameObject go, int depth)> Screen() => Engine.Roots.ToList().SelectMany(r => Visible(r.transform, 0));

    static IEnumerable<(GameObject go, int depth)> Visible(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf || t.localScale.x == 0 || t.localScale.y == 0) yield break;
        yield return (t.gameObject, depth);
        for (int i = 0; i < t.childCount; i++)
            foreach (var v in Visible(t.GetChild(i), depth + 1)) yield return v;
    }

    static List<GameObject> Pick(string key) => Screen().Select(v => v.go).Where(g => "#" + g.GetInstanceID() == key || g.name == key).ToList();

    static string Show()
    {
        StringBuilder screen = new StringBuilder(), sounds = new StringBuilder();
        foreach (var (go, depth) in Screen())
        {
            screen.Append(' ', depth * 2).Append($"#{go.GetInstanceID()} {go.name}");
            if (go.GetComponent<Text>() is Text text)
                screen.Append(" \"" + string.Join(" | ", (text.text ?? "").Split('\n').Select(s => s.Trim()).Where(s => s != "")) + "\"");
            if (go.GetComponent<Image>() is Image image)
                screen.Append(FormattableString.Invariant($" [image {(image.sprite != null ? image.sprite.name + " " : "")}{Hex(image.color)}{(image.fillAmount < 1 ? $" fill {image.fillAmount:0.00}" : "")}]"));
            if (go.GetComponent<Button>() is Button button)
                screen.Append(button.interactable && button.enabled ? " [button]" : " [button, can't be pressed]");
            if (go.GetComponent<Slider>() is Slider slider)
                screen.Append(FormattableString.Invariant($" [slider {slider.value:0.00}]"));
            screen.AppendLine();
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
                sounds.AppendLine($"sound: {go.name} plays {audio.clip.name}{(audio.loop ? " (loop)" : "")}");
        }
        return screen.Append(sounds).ToString();
    }

    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));

    // Scenes and prefabs, with just the objects, names, tags, components and links that the scripts look up.
    static void Layout(int scene)
    {
        if (scene == 0)
        {
            Add<SceneLoader>("SceneLoader");
            var logo = Add<Image>("Logo").gameObject;
            Set(logo.AddComponent<AutoDestory>(), "destoryAfter", 2);
        }
        else if (scene == 1)
        {
            Add<GameLoader>("GameLoader");
            OnClick(Add("Play"), Add<MenuButtonController>("MenuButtonController"), "loadGameScene");
        }
        else Game();
    }

    static void Game()
    {
        Add<GameLoader>("GameLoader");
        var canvas = Add("Canvas", null, "Canvas");
        Bar("progressImg", Add("LoadPanel", canvas));
        var top = Add("TopPanel", canvas, "TopPanel");
        foreach (var name in new[] { "RealTime", "Population", "Generation", "MeatStorage", "MearConsumption", "MeatGain" }) Add<Text>(name, top);
        Add<Text>("Text", Add("Goal", canvas));
        var messages = Add("MessageBox", canvas, "MessageBox");
        Set(messages.AddComponent<MessageBox>(), "msg", Add<Text>("Text", messages));
        var left = Add("LeftPanel", canvas);
        left.AddComponent<InventorySystem>();
        left.AddComponent<GridLayoutGroup>();

        var center = Add("CenterRightPanel", canvas, "CenterRightPanel");
        var bottom = Add("BottomPanel", canvas);
        Button Tab(string name)
        {
            var tab = Add<Button>(name, bottom);
            tab.gameObject.AddComponent<BottomButtonClickScript>();
            Add("RedDot", tab.gameObject).SetActive(false);
            return tab;
        }
        Button marriage = Tab("Marriage"), train = Tab("Train"), research = Tab("Research"), hunt = Tab("Hunt");
        Add<BottomButtonClickScript>("HomeBtn", bottom);

        var data = Add<PersonDataPanel>("PersonDataPanel", center).gameObject;
        Add<Image>("Profile", data);
        Add<Text>("Data", data);

        var love = Add<MakeLovePanel>("MakeLovePanel", center);
        GameObject l = love.gameObject, couple = Add("Couple", l), child = Add("Child", l);
        Slot("CoupleSlot1", couple);
        Slot("CoupleSlot2", couple);
        Slot("ChildSlot", child);
        Set(love, "marriageBtn", marriage, "coupleGroup", couple.AddComponent<GridLayoutGroup>(), "childGroup", child.AddComponent<GridLayoutGroup>(),
            "progressBar", Bar("ProgressBar", l), "heartBtn", OnClick(Add("Heart", l), love, "pressedHeartbutton"));

        var training = Add<TrainPanel>("TrainPanel", center);
        var t = training.gameObject;
        Set(training, "trainButton", train, "goodSlot", Slot("GoodSlot", t), "normalSlot", Slot("NormalSlot", t),
            "goodBtn", OnClick(Labelled("GoodBtn", t), training, "clickGoodBtn"),
            "normalBtn", OnClick(Labelled("NormalBtn", t), training, "clickNormalBtn"),
            "goodSlider", Add<Slider>("GoodSlider", t), "normalSlider", Add<Slider>("NormalSlider", t),
            "goodtxt", Add<Text>("GoodText", t), "normaltxt", Add<Text>("NormalText", t));
        foreach (var slider in t.GetComponentsInChildren<Slider>()) slider.gameObject.SetActive(false);

        var study = Add<ResearchPanel>("ResearchPanel", center);
        var r = study.gameObject;
        Set(study, "researchBtn", research, "slot", Slot("ResearchSlot", r), "slider", Bar("ResearchSlider", r),
            "eduBtn", OnClick(Add("EduBtn", r), study, "studyEdu"), "huntBtn", OnClick(Add("HuntBtn", r), study, "studyHunt"),
            "sexBtn", OnClick(Add("SexBtn", r), study, "studySex"));

        var hunting = Add<HuntPanel>("HuntPanel", center);
        var h = hunting.gameObject;
        Set(hunting, "huntBtn", hunt, "slots", new List<Slot> { Slot("HuntSlot", h) },
            "lockedSlot", new List<ResearchUnlockSlot> { Locked("LockedHuntSlot1", h), Locked("LockedHuntSlot2", h) },
            "sliders", new List<Image> { Bar("HuntSlider1", h), Bar("HuntSlider2", h), Bar("HuntSlider3", h) });

        var popup = Add<PopupPanel>("PopupPanel", canvas);
        popup.content = Add<Text>("Content", popup.gameObject);
        popup.button = OnClick(Labelled("Close", popup.gameObject), popup, "closeBtnClicked").GetComponentInChildren<Text>();
        popup.gameObject.SetActive(false);
        var pause = Add<PausePanel>("PausePanel", canvas);
        OnClick(Add("Close", pause.gameObject), pause, "closeBtnClicked");
        OnClick(Add("Home", pause.gameObject), pause, "homeBtnClicked");
        pause.gameObject.SetActive(false);
        Add("TopLayer", canvas, "TopLayer");
    }

    static void Prefabs()
    {
        var person = Add<Image>("Person").gameObject;
        person.AddComponent<CanvasGroup>();
        person.AddComponent<Person>();
        person.AddComponent<DragHandler>();
        var parts = Add("Parts", Add("Portrait", person));
        foreach (var name in new[] { "face", "lip", "nose", "eye", "feature", "age", "hair" }) Add<Image>(name, parts);
        Resources.Add("Person", person);
        Resources.Add("Slot_Empty", Slot("Slot_Empty", null).gameObject);
        var unlock = Add<Image>("Slot_Unlock").gameObject;
        var unlocker = Labelled("Unlock", unlock).AddComponent<UnlockSlot>();
        OnClick(unlocker.gameObject, unlocker, "tryUnlock");
        Resources.Add("Slot_Unlock", unlock);
    }

    static GameObject Add(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Add(name, parent).AddComponent<T>();

    // An object with a Text child, as a button with its label.
    static GameObject Labelled(string name, GameObject parent)
    {
        var go = Add(name, parent);
        Add<Text>("Text", go);
        return go;
    }

    static Slot Slot(string name, GameObject parent)
    {
        var slot = Add<Slot>(name, parent);
        slot.gameObject.AddComponent<Image>();
        return slot;
    }

    static Image Bar(string name, GameObject parent)
    {
        var bar = Add<Image>(name, parent);
        bar.fillAmount = 0;
        return bar;
    }

    static ResearchUnlockSlot Locked(string name, GameObject parent)
    {
        var slot = Add<Image>(name, parent);
        slot.color = Color.grey;
        Add<Image>("Lock", slot.gameObject);
        return slot.gameObject.AddComponent<ResearchUnlockSlot>();
    }

    static Button OnClick(GameObject go, UnityEngine.Object target, string method)
    {
        var button = go.AddComponent<Button>();
        button.target = target;
        button.method = method;
        return button;
    }

    // Sets a script's serialized fields, as Unity's inspector does: name, value, name, value...
    static void Set(object script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
    }
}
