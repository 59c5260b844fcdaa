/*
 * Serializable pair of an ownership flag and the int array up.
 */
using System;
[Serializable]
public class CarUpgrade
{
    public bool own;
    public int[] up;

    public CarUpgrade(bool own, int[] up)
    {
        this.own = own;
        this.up = up;
    }
}
