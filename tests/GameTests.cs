/*
 * Drives the game as the player does: each test loads the Game scene through Player, sends
 * commands, and checks the console text, PlayerPrefs, PlayerData and the objects left in the
 * scene. The constructor resets the shared static state and sends the console into a StringWriter.
 * Run clears that writer before loading, so each Run returns only what its own load and commands
 * wrote.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The scene, PlayerPrefs and the console are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new instance for each test, so this reset runs before every test;
        // PlayerPrefs, PlayerData and the time scale are static and would otherwise carry over
        // from the test before.
        PlayerPrefs.DeleteAll();
        PlayerData.missionLevel = 1;
        PlayerData.HighestLevel = 1;
        PlayerData.Instance.Data.PlayerCars.Clear();
        Time.timeScale = 1;
        // From here on every Console write goes to this writer, including Debug output and the
        // player's scene and popup lines.
        System.Console.SetOut(console);
    }

    // Loads the Game scene as the player does, then runs the commands; returns what was written.
    string Run(params string[] commands)
    {
        // Clearing the writer keeps each call's text separate: the rate-prompt test calls Run
        // three times and checks each result on its own.
        console.GetStringBuilder().Clear();
        Player.Load("Game");
        foreach (var command in commands)
            Player.Command(command);
        return console.ToString();
    }

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>
    /// Passing true includes hidden cars; the first test shows that without it only one
    /// CarController is found.
    /// </summary>
    static CarController[] Cars() { return Find<GameManager>().CarsParent.GetComponentsInChildren<CarController>(true); }

    static float[] Values(CarController car)
    {
        // Order: engine torque, brake, down force; several tests compare whole arrays in this
        // order.
        return new[] { car.RCCController.engineTorque, car.RCCController.brake, car.RCCController.downForce };
    }

    [Fact]
    public void StartingAMissionShowsTheSavedCarUpgradedAndTheMission()
    {
        PlayerPrefs.SetString("Car", "Pickup");
        PlayerData.Instance.Data.PlayerCars["Pickup"] = new PlayerCar();
        PlayerData.Instance.Data.PlayerCars["Pickup"].Upgrades[Upgrade.Brakes] = 3;
        Run();
        var car = Find<CarController>();
        Assert.Equal("Pickup", car.name);
        Assert.Single(Object.FindObjectsOfType<CarController>());
        Assert.Same(car.transform, Find<RCCCarCamera>().playerCar);
        Assert.Equal(new float[] { 9010 + 50, 1510 + 150, 400 + 50 }, Values(car));
        Assert.Equal(Find<MissionPoints>()[PointType.Farm].position, Find<TaskController>().Finish.position);
        Assert.Equal("Drive to the farm, mind the mud", Find<MissionPopup>().Label.text);
        Assert.Contains(Sounder.Instance.Souces, s => s.isPlaying && s.clip.name == "forest-birds");
    }

    [Fact]
    public void TheRatePromptComesOnEveryThirdMissionOnly()
    {
        Assert.DoesNotContain("rate-us", Run());
        // Only the third Run, at mission 3, is expected to write the rate-us line.
        PlayerData.missionLevel = 2;
        Assert.DoesNotContain("rate-us", Run());
        PlayerData.missionLevel = 3;
        Assert.Contains("rate-us", Run());
    }

    [Fact]
    public void CompletingAMissionShowsAndPaysTheReward()
    {
        PlayerPrefs.SetInt("Gold", 5);
        Run();
        Sounder.Instance.Souces[0].loop = true;
        Player.Command("GameManager OnComplete");
        var log = console.ToString();
        Assert.Contains("[WinPopup] Reward: 100", log);
        // The 5 saved before plus the 100 reward shown on the popup gives 105.
        Assert.Equal(105, PlayerPrefs.GetInt("Gold"));
        Assert.Contains(Sounder.Instance.Souces, s => s.isPlaying && s.clip.name == "win");
        Assert.DoesNotContain(Sounder.Instance.Souces, s => s.isPlaying && s.clip.name == "forest-birds");
    }

    [Fact]
    public void ResumeLoadsTheNextMissionAndSavesOnlyANewHighestLevel()
    {
        // From mission 1, Resume moves to mission 2 and saves 2 as the highest level in the JSON
        // GameData string.
        var log = Run("GameManager Resume");
        Assert.Equal(2, PlayerData.missionLevel);
        Assert.Equal(2, JsonConvert.DeserializeObject<GameData>(PlayerPrefs.GetString("GameData")).highestLevel);
        Assert.Contains("[MissionPopup] Carry logs to the village in time", log);

        // With a higher saved level, Resume still moves the mission on but leaves 10 as the
        // highest level.
        PlayerData.HighestLevel = 10;
        Player.Command("GameManager Resume");
        Assert.Equal(3, PlayerData.missionLevel);
        Assert.Equal(10, PlayerData.HighestLevel);
    }

    [Fact]
    public void ResumeAfterTheLastMissionLoadsOnlyTheMenu()
    {
        // 45 is the last mission; the table test expects 45 tasks.
        PlayerData.missionLevel = 45;
        Assert.Contains("Loaded Menu", Run("GameManager Resume"));
        Assert.Equal(45, PlayerData.missionLevel);
        // Loading any scene but Game destroys every object and builds nothing, so no GameManager
        // remains.
        Assert.Null(Find<GameManager>());
    }

    [Fact]
    public void PauseAndPlaySetTheTimeScale_RestartAndMenuLoadTheirScenes()
    {
        Assert.Contains("[Paused]", Run("GameManager Pause"));
        Assert.Equal(0, Time.timeScale);
        Player.Command("GameManager Play");
        Assert.Equal(1, Time.timeScale);
        var manager = Find<GameManager>();
        Player.Command("GameManager Restart");
        // Restart reloads Game, which destroys the old objects and builds new ones, so a different
        // GameManager is found.
        Assert.NotSame(manager, Find<GameManager>());
        Player.Command("GameManager Menu");
        Assert.Null(Find<GameManager>());
    }

    [Fact]
    public void OnlyTheLevelsMissionObjectIsShown()
    {
        PlayerData.missionLevel = 7;
        Run();
        // Mission objects are named by level number; at level 7 only the one named "7" is expected
        // to be active.
        Assert.Equal(new[] { "7" }, Find<SetActivObjectsOnLevel>().MissionObjects.Where(o => o.activeSelf).Select(o => o.name));
    }

    [Fact]
    public void MissionPointsAreFoundByNumberAndType_PrintAndRenameKeepTheirNames()
    {
        var log = Run("MissionPoints Print", "MissionPoints Rename");
        var points = Find<MissionPoints>();
        // BuildGame names each point "(n) Word" with n being the enum value plus 1, so Lake, with
        // value 2, is point 3.
        Assert.Contains("3,Lake", log);
        points.InitPoints();
        Assert.Equal("(3) Lake", points["3"].name);
        Assert.Same(points["3"], points[PointType.Lake]);
        Assert.Null(points["99"]);
        new GameObject("(7) Nowhere").transform.SetParent(points.transform);
        // "Nowhere" is no PointType, so InitPoints is expected to fail with an ArgumentException
        // or a subclass of it.
        Assert.ThrowsAny<System.ArgumentException>(() => points.InitPoints());
    }

    [Fact]
    public void ParseReadsEveryMissionOfTheTable()
    {
        Run();
        var tasks = Find<TaskController>().Tasks;
        Assert.Equal(45, tasks.Count);
        Assert.Equal("[1] Drive to the farm, mind the mud Farm Timer: False Reward_: 100 ", tasks[0].Info);
        Assert.Equal("[2] Carry logs to the village in time Village Timer: True Reward_: 110 ", tasks[1].Info);
        var task = Find<TaskController>().CurretTask;
        // The first task is already the current one, so setting index 0 keeps the same object.
        Find<TaskController>().SetTask(0);
        Assert.Same(task, Find<TaskController>().CurretTask);
    }

    [Fact]
    public void CarItemsReachEveryCar()
    {
        PlayerPrefs.SetString("Car", "Offroader");
        // Both commands are context-menu words, which Player.Command matches as well as method
        // names.
        var log = Run("GameManager Print Car Charachters", "GameManager Low Speed");
        Assert.Contains("Offroader,11060,2060,550\nPickup,0,0,0\n", log);
        Assert.All(Cars(), car => Assert.True(car.gameObject.activeSelf));
        // BuildGame gives every car a top speed of 120; Low Speed is expected to set each car to
        // 60 and show it.
        Assert.All(Cars(), car => Assert.Equal(60, car.RCCController.maxspeed));
        Player.Command("GameManager Print Cars");
        Assert.Contains("Offroader\nPickup\n", console.ToString());

        var before = Cars().Select(Values).ToArray();
        Player.Command("GameManager Set Random Params Car Charachters");
        var moves = Cars().SelectMany((car, i) => Values(car).Select((v, j) => System.Math.Abs(v - before[i][j])));
        // Each of the three values of every car must move by a multiple of 10 from 10 to 90.
        Assert.All(moves, move => Assert.True(move % 10 == 0 && move >= 10 && move <= 90));

        Player.Command("GameManager Clear Data");
        Assert.Equal("none", PlayerPrefs.GetString("Car", "none"));
    }

    [Fact]
    public void UrlButtonsOpenThePublisherSearchAndTheAppPage()
    {
        Application.bundleIdentifier = "com.evrotro.offroad";
        var log = Run("URLButton FreeGamesBtn", "URLButton RateUs");
        Assert.Contains("Opens market://search?q=pub:Harbor+Pixel+Works\n", log);
        Assert.Contains("Opens market://details?id=com.evrotro.offroad\n", log);
        Application.bundleIdentifier = "com.unknown.offroad";
        // An identifier that the button does not know leaves the publisher part empty.
        Assert.Contains("Opens market://search?q=pub:\n", Run("URLButton FreeGamesBtn"));
    }

    [Fact]
    public void AlphaMaskTakesClicksOnOpaquePixelsOnly_AndReportsAnUnreadableTexture()
    {
        Run();
        var mask = Find<AlphaButtonClickMask>();
        var texture = new Texture2D(2, 1);
        // A row of two pixels: the left one fully transparent, the right one opaque white.
        texture.SetPixels32(new[] { new Color32(0, 0, 0, 0), new Color32(255, 255, 255, 255) });
        Find<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, 2, 1), new Vector2(.5f, .5f));
        // The button sits at the origin with a rect 100 wide, so x = 40 falls on the right, opaque
        // half and x = -40 on the transparent one.
        Assert.True(mask.IsRaycastLocationValid(new Vector2(40, 0), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(-40, 0), null));

        // Making the texture unreadable makes GetPixels32 throw, and running Start again is
        // expected to log an error about it.
        texture.Apply(false, true);
        Player.Command("AlphaButtonClickMask Start");
        Assert.Contains("Error: This script need an Image with a readbale Texture2D", console.ToString());
    }

    [Fact]
    public void EventSystemCheckerMakesAnEventSystemOnlyWhenThereIsNone()
    {
        Run();
        Assert.True(Find<StandaloneInputModule>().forceModuleActive);
        // Running Awake again while an EventSystem exists must not add a second one.
        Player.Command("EventSystemChecker Awake");
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
    }

    [Fact]
    public void TheTestItemLogsTenNumbersThenTheSmallest()
    {
        var lines = Run("TaskController Test").Split('\n');
        // The Test item is expected to write one line of ten numbers, with the smallest on the
        // line after it.
        var at = System.Array.FindIndex(lines, line => line.Trim().Split(' ').Length == 10);
        var numbers = lines[at].Trim().Split(' ').Select(float.Parse);
        Assert.Equal(numbers.Min(), float.Parse(lines[at + 1]));
    }
}
