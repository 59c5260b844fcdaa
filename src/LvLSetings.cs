/*
 * Plain holder for one level's enemy count, gold reward and enemy upgrade level.
 */
using UnityEngine;

public class LvLSetings 
{
    public int enemiNumber;
    public int revard;
    public int enemyLvL;

    public LvLSetings(int enemiNumber, int revard, int enemyLvL)
    {
        this.enemiNumber = enemiNumber;
        this.revard = revard;
        this.enemyLvL = enemyLvL;
    }
    
}
