// Does the Unity player's part: builds the Game scene in code, as its scene file would hold it,
// runs Awake and then Start, and passes each typed command to a component of the scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Application.bundleIdentifier = args[0];
        Load("Game");
        Show();
        string line;
        while ((line = System.Console.ReadLine()) != null)
            Command(line);
    }

    // "Type words": a method of the scene's component of that type, shown or hidden, by its name or its context-menu words.
    public static void Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var type = typeof(GameManager).Assembly.GetType(words[0]);
        var target = type == null ? null : Object.FindObjectsOfType(type, true).FirstOrDefault();
        if (target == null)
            Debug.LogError("No " + words[0] + " in the scene");
        else
            Call(target, words.Length > 1 ? words[1] : "");
        // As in Unity, a scene load happens after the frame, and the last request wins.
        var scene = SceneManager.requested;
        SceneManager.requested = null;
        if (scene != null)
            Load(scene);
        Show();
    }

    public static void Load(string scene)
    {
        foreach (var t in Object.FindObjectsOfType<Transform>(true))
            Object.Destroy(t.gameObject);
        System.Console.WriteLine("Loaded " + scene);
        if (scene != "Game")
            return;
        BuildGame();
        foreach (var message in new[] { "Awake", "Start" })
            foreach (var c in Object.FindObjectsOfType<MonoBehaviour>())
                if (c.gameObject.activeInHierarchy && Find(c, message) != null)
                    Call(c, message);
    }

    static MethodInfo Find(Object target, string words)
    {
        return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.GetParameters().Length == 0 && (m.Name == words || m.GetCustomAttribute<ContextMenu>()?.menuItem == words));
    }

    // An exception is written to the console and the run goes on, as in Unity.
    static void Call(Object target, string words)
    {
        var method = Find(target, words);
        if (method == null)
            Debug.LogError("No " + words + " on " + target.GetType().Name);
        else
            try { method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }

    // What the screen shows: each shown popup's text, and the pause.
    static void Show()
    {
        foreach (var popup in Object.FindObjectsOfType<Popup>())
            System.Console.WriteLine("[" + popup.name + "] " + popup.Label?.text);
        if (Time.timeScale == 0)
            System.Console.WriteLine("[Paused]");
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    static T MakePopup<T>(string name, Transform parent) where T : Popup, new()
    {
        var popup = Make(name, parent).AddComponent<T>();
        popup.Label = Make("Text", popup.transform).AddComponent<Text>();
        popup.gameObject.SetActive(false);
        return popup;
    }

    // Missing art and sound are blank placeholders.
    static void BuildGame()
    {
        var points = Make("MissionPoints").AddComponent<MissionPoints>();
        foreach (PointType type in System.Enum.GetValues(typeof(PointType)))
            Make("(" + ((int)type + 1) + ") " + type, points.transform).transform.position = new Vector3((int)type * 100, 0, 50);

        var manager = Make("GameManager").AddComponent<GameManager>();
        var tasks = manager.taskController = manager.gameObject.AddComponent<TaskController>();
        tasks.MissionText = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Missions.csv")));
        tasks.MP = points;
        tasks.Finish = Make("Finish").transform;

        manager.CarsParent = Make("CarsParent").transform;
        foreach (var car in new[] { "Offroader", "Pickup" })
        {
            var go = Make(car, manager.CarsParent);
            go.AddComponent<RCCCarControllerV2>().maxspeed = 120;
            Call(go.AddComponent<CarController>(), "Set Rcc Controller");
        }
        manager.Camera = Make("Camera").AddComponent<RCCCarCamera>();

        var ui = manager.UICtrl = Make("UI").AddComponent<MainUIController>();
        ui.HUD = Make("HUD", ui.transform);
        ui.HUD.SetActive(false);
        manager.map = MakePopup<MapPopup>("MapPopup", ui.transform);
        manager.winPopup = MakePopup<WinPopup>("WinPopup", ui.transform);
        manager.missionPopup = MakePopup<MissionPopup>("MissionPopup", ui.transform);

        var sounder = Make("Sounder").AddComponent<Sounder>();
        for (int i = 0; i < 3; i++)
            Make("Source", sounder.transform).AddComponent<AudioSource>();
        sounder.Library = new[] { "forest-birds", "win" }.Select(n => new AudioLibraryItem(new AudioClip { name = n }, n)).ToArray();

        // Its list starts empty, as Unity's serializer gives it; its own items fill it, and its author left the objects hidden.
        var levels = Make("MissionObjects").AddComponent<SetActivObjectsOnLevel>();
        levels.MissionObjects = new List<GameObject>();
        Call(levels, "InstatuateMissionsObj");
        Call(levels, "Init MissionsObj");
        levels.MissionObjects.ForEach(o => o.SetActive(false));

        Make("EventSystemChecker").AddComponent<EventSystemChecker>();
        Make("URLButton").AddComponent<URLButton>();
        var button = Make("Button");
        button.AddComponent<RectTransform>().rect = new Rect(-50, -50, 100, 100);
        button.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(.5f, .5f));
        button.AddComponent<AlphaButtonClickMask>();
    }
}
