using UnityEngine;

/// <summary>
/// Base stats and price of one car. Upgrades add upStatsValue steps to the stats in GameManager and
/// GarageMenu.
/// </summary>
public class CarSetings 
{
    public string name;
    public int prise;
    public int HP;
    public int DMG;
    public int Speed;
    public int Controll;

    public CarSetings(string name, int prise, int HP, int DMG, int Speed, int Controll)
    {
        this.name = name;
        this.prise = prise;
        this.HP = HP;
        this.DMG = DMG;
        this.Speed = Speed;
        this.Controll = Controll;
    }
    
}
