using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameData
{
    /// <summary>
    /// Serialized container for saved progress and the per-car upgrade levels.
    /// </summary>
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
