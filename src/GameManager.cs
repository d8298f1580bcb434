/*
 * Sets up the game scene on Awake and handles the end of a mission. Awake registers every car
 * under CarsParent, activates the one saved under "Car", applies its upgrades, then starts the
 * task, map, UI, sound and mission popup. OnComplete pays the current task's reward, and Resume
 * moves on to the next mission or back to the menu. The context-menu methods are editor tools:
 * each re-runs InitCars and so deactivates every car, and most end with ShowAllCars to make them
 * all visible again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached by the instance getter; a failed lookup leaves it null, so the next access searches
    /// the scene again.
    /// </summary>
    static GameManager _instance = null;

    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {

                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }

            return _instance;
        }
    }

    public TaskController taskController;

    public Transform CarsParent;
    public MainUIController UICtrl;
    public RCCCarCamera Camera;
    public CarController CurrentCar;
    public MapPopup map;
    public WinPopup winPopup;
    public MissionPopup missionPopup;

    Dictionary<string, CarController> Cars;

    /// <summary>
    /// InitCars must run before ChooseCar, which reads Cars, and taskController.Init must run
    /// before CurretTask is read for the mission popup.
    /// </summary>
    void Awake()
    {
        GMHZ_Show.Instance.ShowNow();
        InitCars();
        ChooseCar();
        taskController.Init();
        map.Init();
        UICtrl.Init();
        Sounder.Instance.StopAll(false);
        Sounder.Instance.Play("forest-birds", .5f);
        missionPopup.SetMission(taskController.CurretTask.Description);
        missionPopup.Show();
        // Every third mission (3, 6, 9 and so on) shows the rating prompt.
        if(PlayerData.missionLevel!=1 && PlayerData.missionLevel % 3 == 0)
            AppAdvisory.VSRATE.RateUsManager.ShowRateUs(true);




    }
    /// <summary>
    /// Car names are dictionary keys, so two child cars with the same name make Add throw.
    /// Inactive cars are registered too, so that ShowAllCars can show them again.
    /// </summary>
    void InitCars()
    {
        Cars = new Dictionary<string, CarController>();
        foreach (var car in CarsParent.GetComponentsInChildren<CarController>(true))
        {
            Cars.Add(car.name, car);
            car.gameObject.SetActive(false);
        }
    }

    void ChooseCar()
    {
        var carName = PlayerPrefs.GetString("Car", "Offroader");
        // A saved name with no matching child car throws KeyNotFoundException here.
        CurrentCar = Cars[carName];
        CurrentCar.gameObject.SetActive(true);
        Camera.playerCar = CurrentCar.transform;
        int startParam =  11010;
        int upgradedParam = 25010;
        int finalParam = 500;
        // When PlayerData.init is false, the car keeps the values set in the scene.
        if (PlayerData.init)
        {
            startParam = PlayerData.CarsStartParams[CurrentCar.name].Engine;
            upgradedParam = PlayerData.GetCurrentUpgradeLevel(Upgrade.Engine);
            // Each upgrade level adds 50 to the base value: the Offroader's engine is 11010 + 1 *
            // 50 = 11060 at level 1.
            finalParam = startParam + (upgradedParam * 50);
            CurrentCar.RCCController.engineTorque = finalParam;

            startParam = PlayerData.CarsStartParams[CurrentCar.name].Brake;
            upgradedParam = PlayerData.GetCurrentUpgradeLevel(Upgrade.Brakes);
            finalParam = startParam + (upgradedParam * 50);
            CurrentCar.RCCController.brake = finalParam;

            startParam = PlayerData.CarsStartParams[CurrentCar.name].Tires;
            upgradedParam = PlayerData.GetCurrentUpgradeLevel(Upgrade.Tires);
            finalParam = startParam + (upgradedParam * 50);
            CurrentCar.RCCController.downForce = finalParam;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Raises the object to y = 256 and casts straight down; it moves to the hit point only when
    /// the first collider hit is tagged Terrain, and otherwise it stays at y = 256.
    /// </summary>
    void DropOnTerrain(GameObject go)
    {
        var pos = go.transform.position;
        pos.y = 256;
        go.transform.position = pos;
        var ray = new Ray(pos, Vector3.down);
        var hit = new RaycastHit();
        Physics.Raycast(ray, out hit);
        if (hit.collider != null && hit.collider.gameObject.CompareTag("Terrain"))
        {
            go.transform.position = hit.point;
        }
    }

    /// <summary>
    /// The reward is credited to gold right after the popup shows it.
    /// </summary>
    public void OnComplete()
    {
        GMHZ_Show.Instance.ShowNow();

        Sounder.Instance.StopAll(true);
        Sounder.Instance.Play("win");
        int reward = taskController.CurretTask.reward;
        winPopup.Show(reward);

        PlayerData.AddGold(reward);

    }

    public void Pause()
    {
        // A timeScale of 0 stops everything driven by scaled time until Play sets it back to 1.
        Time.timeScale = 0.0f;
    }

    public void Play()
    {
        Time.timeScale = 1.0f;
    }

    public void Restart()
    {
        Loading.LoadLevel("Game");
    }

    public void Menu()
    {
        Loading.LoadLevel("Menu");
    }

    /// <summary>
    /// After mission 45, the last, goes to the Menu; otherwise loads Game with the next mission.
    /// </summary>
    public void Resume()
    {
        if (PlayerData.missionLevel == 45)
        {
            Loading.LoadLevel("Menu");
            return;
        }

        // HighestLevel goes up by one and is saved only when the new mission passes it: finishing
        // mission 5 with highest 5 gives mission 6 and highest 6.
        PlayerData.missionLevel++;
        if (PlayerData.missionLevel > PlayerData.HighestLevel)
        {
            PlayerData.HighestLevel++;
            PlayerData.Instance.SaveData();
        }
        Loading.LoadLevel("Game");
    }

    [ContextMenu("Print Cars")]
    void PrintCars()
    {
        // InitCars also deactivates every car, so after this the scene shows none of them.
        InitCars();
        var msg = string.Empty;
        foreach (var item in Cars.Keys)
        {
            msg += item + "\n";
        }
        Debug.Log(msg);
    }

    [ContextMenu("Clear Data")]
    void ClearData()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Data Clened");
    }

    [ContextMenu("Print Car Charachters")]
    void PrintCarCharachters()
    {
        InitCars();
        var msg = string.Empty;
        foreach (var item in Cars)
        {
            var E = item.Value.RCCController.engineTorque;
            var B = item.Value.RCCController.brake;
            var D = item.Value.RCCController.downForce;
            msg += string.Format("{0},{1},{2},{3}\n", item.Key, E, B, D);
        }
        // Reactivates the cars that InitCars just turned off.
        ShowAllCars();
        Debug.Log(msg);
    }

    [ContextMenu("Low Speed")]
    void LowSpeed() {
        InitCars();
        foreach (var item in Cars) {
            // Halves maxspeed again on each run, so the effect compounds.
            item.Value.RCCController.maxspeed /= 2;
        }
        ShowAllCars();
    }

    [ContextMenu("Set Random Params Car Charachters")]
    void SetRandomParamsCarCharachters()
    {
        InitCars();
        var msg = string.Empty;
        foreach (var item in Cars)
        {
            // Range(1, 10) with ints gives 1 to 9, so the change is 10 to 90, added or subtracted
            // with even odds.
            int up = UnityEngine.Random.Range(1, 10) * 10;
            item.Value.RCCController.engineTorque += UnityEngine.Random.value >= .5 ? up : -1 * up;

            up = UnityEngine.Random.Range(1, 10) * 10;
            item.Value.RCCController.brake  += UnityEngine.Random.value >= .5 ? up : -1 * up;

            up = UnityEngine.Random.Range(1, 10) * 10;
            item.Value.RCCController.downForce  += UnityEngine.Random.value >= .5 ? up : -1 * up;
        }
        Debug.Log(msg);
        ShowAllCars();
    }
    void ShowAllCars()
    {
        InitCars();
        foreach (var item in Cars.Values)
        {
            item.gameObject.SetActive(true);
        }
    }
}
