/*
 * Holds a car's hit points and sets up its driving stats and attack script. StartCar must run
 * first: it fills HP and damage, maps the speed and control ratings onto the game manager's
 * ranges, and initializes either CarAttak or PlayerAttak. TakeDamage then lowers HP and reports
 * death to the game manager once. It also updates the player bar or bot slider and switches the
 * smoke or explosion effects.
 */
using System;
using UnityEngine;

public class CarHP : MonoBehaviour
{
    public bool isBot;
    public CarAttak carAttakScript;
    /// <summary>
    /// With no Start here, this keeps the instance present when the component was created.
    /// </summary>
    private GameManager gameManagerScript = GameManager.instance;
    public PlayerAttak playerattakScript;
    public int curretHP;
    public int maxHP;
    public int maxDM;
    private CarInList carSelfinList;

    public GameObject paraticliesWight;
    public GameObject paraticliesBlack;
    public GameObject paraticliesExplosion;

    private RCCCarControllerV2 rccController;

    public int idSlider;

    public bool alive = true;

    /// <summary>
    /// Thresholds apply in order, so later ones override: 50/100 shows white only, 20/100 black
    /// only, and death explosion only; above 0.7 nothing changes.
    /// </summary>
    private void SetParaticles()
    {
        if ((float)curretHP / maxHP < 0.7f)
        {
            paraticliesWight.SetActive(true);
            paraticliesBlack.SetActive(false);
            paraticliesExplosion.SetActive(false);
        }

        if ((float)curretHP / maxHP < 0.3f)
        {
            paraticliesWight.SetActive(false);
            paraticliesBlack.SetActive(true);
            paraticliesExplosion.SetActive(false);
        }

        if(!alive)
        {
            paraticliesWight.SetActive(false);
            paraticliesBlack.SetActive(false);
            paraticliesExplosion.SetActive(true);
        }
    }
    public void TakeDamage(int damage)
    {
        // Negative input also subtracts, so damage never heals.
        damage = Math.Abs(damage);

        if (damage < 0)
            damage = -damage;

        curretHP -= damage;
        // HP stops at 0. RemoveFromList runs only on the hit that brings it there.
        if (curretHP <= 0)
        {
            curretHP = 0;
            if (alive)
            {
                alive = false;
                gameManagerScript.RemoveFromList(isBot, carSelfinList);
            }
        }



        // Bots report to their slider by idSlider; the player updates the HP bar.
        if (!isBot)
        {
            gameManagerScript.SetPlayerHPBar(maxHP, curretHP);
        }
        else
        {
            gameManagerScript.ChengeSliderValiue(idSlider, curretHP);
        }

        SetParaticles();
    }


    public void StartCar(int hp, int DMG, int speed, int controll, CarInList carSelfinList)
    {
        rccController = gameObject.GetComponent<RCCCarControllerV2>();
        SetSpeed(speed);
        SetControll(controll);
        this.carSelfinList = carSelfinList;
        maxHP = hp;
        curretHP = maxHP;
        maxDM = DMG;

        if(isBot)
        {
            carAttakScript.StartBot(maxDM);
            // Assigned in the same call as StartBot, so it is set before any Update uses it.
            carAttakScript.carSelfinList = carSelfinList;
        }
        else
        {
            playerattakScript.Initialize(maxDM);
            playerattakScript.carSelfinList = carSelfinList;
            gameManagerScript.SetPlayerHPBar(maxHP, curretHP);
        }
    }
    /// <summary>
    /// Ratings 300 to 1000 map linearly onto min to max: 300 gives min, 1000 gives max, and 650
    /// gives the midpoint. Values outside that span extrapolate.
    /// </summary>
    private void SetSpeed(int speed)
    {
        speed = speed-300;

        rccController.maxspeed = gameManagerScript.min_maxSpeed + (speed * (float)(gameManagerScript.max_maxSpeed - gameManagerScript.min_maxSpeed) / 700);
        rccController.engineTorque = gameManagerScript.min_Tongle+ (speed * (float)(gameManagerScript.max_Tongle - gameManagerScript.min_Tongle) / 700);
    }
    private void SetControll(int controll)
    {
        // Same 300 to 1000 mapping as SetSpeed, applied to down force, brake and steer angle.
        controll = controll - 300;

        rccController.downForce = gameManagerScript.min_DownForse+ (controll * (float)(gameManagerScript.max_DownForse - gameManagerScript.min_DownForse) / 700);
        rccController.brake = gameManagerScript.min_Brake+ (controll * (float)(gameManagerScript.max_Brake - gameManagerScript.min_Brake) / 700);
        rccController.steerAngle = gameManagerScript.min_Angle+ (controll * (float)(gameManagerScript.max_Angle - gameManagerScript.min_Angle) / 700);
    }
}
