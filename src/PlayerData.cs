using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public enum Upgrade { Engine, Brakes, Tires }

/// <summary>
/// The player's progress. GameData is loaded from PlayerPrefs the first time any member is used,
/// which sets init, and is saved there as JSON (its fields are dictionaries).
/// </summary>
public class PlayerData
{
    public static readonly PlayerData Instance;
    public static bool init;
    // The mission being played, 1-based.
    public static int missionLevel = 1;

    // Each car's base values, keyed by the car's name in the Game scene.
    public static Dictionary<string, CarParamters> CarsStartParams = new Dictionary<string, CarParamters>
    {
        { "Offroader", new CarParamters { Engine = 11010, Brake = 2010, Tires = 500 } },
        { "Pickup", new CarParamters { Engine = 9010, Brake = 1510, Tires = 400 } },
    };

    public GameData Data;

    static PlayerData()
    {
        Instance = new PlayerData();
        Instance.Data = JsonConvert.DeserializeObject<GameData>(PlayerPrefs.GetString("GameData"))
            ?? new GameData { highestLevel = 1, PlayerCars = new Dictionary<string, PlayerCar>() };
        init = true;
    }

    public static int HighestLevel
    {
        get { return Instance.Data.highestLevel; }
        set { Instance.Data.highestLevel = value; }
    }

    public void SaveData()
    {
        PlayerPrefs.SetString("GameData", JsonConvert.SerializeObject(Data));
    }

    /// <summary>
    /// The level of the upgrade on the car saved under "Car"; a car with no entry yet gets every
    /// upgrade at 1.
    /// </summary>
    public static int GetCurrentUpgradeLevel(Upgrade upgrade)
    {
        var car = PlayerPrefs.GetString("Car", "Offroader");
        if (!Instance.Data.PlayerCars.ContainsKey(car))
        {
            Instance.Data.PlayerCars[car] = new PlayerCar();
        }
        return Instance.Data.PlayerCars[car].Upgrades[upgrade];
    }

    // Gold is kept in PlayerPrefs on its own: GameData has no field for it.
    public static void AddGold(int gold)
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + gold);
    }
}

/// <summary>
/// Serialized container for saved progress and the per-car upgrade levels.
/// </summary>
[Serializable]
public class GameData
{
    public int                      highestLevel;
    public int                      steeringType;
    public int                      menuSteeringChoose;
    public Dictionary<string, PlayerCar>    PlayerCars;
}

[Serializable]
public class PlayerCar
{
    public Dictionary<Upgrade, int> Upgrades;

    /// <summary>
    /// Every upgrade starts at level 1, never 0.
    /// </summary>
    public PlayerCar() {
        Upgrades = new Dictionary<Upgrade, int>();
        foreach (Upgrade item in Enum.GetValues(typeof(Upgrade)))
        {
            Upgrades[item] = 1;
        }
    }
}
public class CarParamters
{
	 public int Engine;
	 public int Brake;
	 public int Tires;
     public CarParamters()
    {
        Engine = 0;
        Brake =  0;
        Tires = 0;
    }
}
