/*
 * Serializable container for levels, steering choices, selected car, gold and per-car upgrade
 * records.
 */
using UnityEngine;

[System.Serializable]
public class GameData

{
    public int playerLevel;

    public int missionLevel;

    public int highestLevel;

    public int steeringType;

    public int menuSteeringChoose;

    public int curentCar;

    public int gold;

    public CarUpgrade[] carUpgrade;
}
