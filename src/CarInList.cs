using UnityEngine;

/// <summary>
/// One car of the mission in GameManager.carList: its object, its health script, its aggro, whether
/// a bot drives it, and its index in the car table.
/// </summary>
public class CarInList 
{
    public GameObject GO;
    public CarHP carHP;
    public int aggro;
    public bool isBot;
    public int id;

    public CarInList(GameObject GO, CarHP carHP, int aggro, bool isBot, int id)
    {
        this.GO = GO;
        this.carHP = carHP;
        this.aggro = aggro;
        this.isBot = isBot;
        this.id = id;
    }
    
}
