/*
 * Runs one match scene. On Start it loads saved data and has SpavnManager put the player car and
 * then the mission's enemies into carList. Each car's stats are its base settings plus upgrades.
 * Cars report removal through RemoveFromList, which ends the match as a win once only the player
 * remains, or as a loss when the player goes. Pause, win and lose screens freeze Time.timeScale
 * and hide the HUD, and every button that leaves the scene sets timeScale back to 1 first. Enemy
 * health bars are bound to cars by slot index in SetUpSliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start; PlayerAttak reads it when it starts.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// SpavnManager.SpavnPlayer adds the player car first, so index 0 is the player and the enemies
    /// follow; SetStats and SetUpSliders depend on that order.
    /// </summary>
    public List<CarInList> carList = new List<CarInList>();
    private PlayerData playerData;
    private int playerCurretCar;
    private int missionLvl;

    [Header("Spavn")]
    public SpavnManager spavnManagerScript;

    [Space(10)]
    public Transform playerTransform;

    [Header("UI")]
    public GameObject RssCanvas;
    public GameObject pauseMenu;
    public GameObject winMenu;
    public GameObject loseMenu;
    public GameObject pauseButton;
    public GameObject LoardingImage;

    [Space(10)]
    public RCCCarCamera RCCcam;



    [Header("Seting Stats")]
    [Space(20)]

    public int min_maxSpeed;
    public int max_maxSpeed;
    public int min_Tongle;
    public int max_Tongle;

    [Space(10)]
    public int min_DownForse;
    public int max_DownForse;

    [Space(10)]
    public int min_Brake;
    public int max_Brake;
    public int min_Angle;
    public int max_Angle;


    [Header("Damage")]
    public float damageMulnipl;

    [Header("Enemi Slider")]
    public GameObject[] enemiSliders;
    public Slider[] enemiSlidersSliders;
    public Text[] enemyTexts;

    public string[] nameStrings;


    [Header("Player Slider")]
    public Slider playerHPBar;
    





    /// <summary>
    /// A timeScale of 0 stops scaled time, physics and WaitForSeconds until ResumeButton restores
    /// 1.
    /// </summary>
    public void PauseButton()
    {
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        pauseMenu.SetActive(true);
    }
    public void ResumeButton()
    {
        Time.timeScale = 1;
        pauseButton.SetActive(true);
        RssCanvas.SetActive(true);
        pauseMenu.SetActive(false);
    }
    /// <summary>
    /// timeScale carries over to the next scene, so it is reset before loading; otherwise the menu
    /// would open frozen after a pause.
    /// </summary>
    public void MenuButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("menu");
        LoardingImage.SetActive(true);

    }
    public void RetrueButton()
    {

        Time.timeScale = 1;
        SceneManager.LoadScene("game");
        LoardingImage.SetActive(true);
    }

    /// <summary>
    /// Advances the mission only while it is below 39, so the index stops at 39. The scene reloads
    /// either way, which replays the last mission once the cap is reached.
    /// </summary>
    public void NextMissionButton()
    {
        if (PlayerData.missionLevel < 39)
        {
            PlayerData.missionLevel++;
            playerData.SaveData();
        }

        Time.timeScale = 1;
        SceneManager.LoadScene("game");
        LoardingImage.SetActive(true);
    }

    public void SetPlayerHPBar(int maxHP, int curretHP)
    {
        playerHPBar.maxValue = maxHP;
        playerHPBar.value = curretHP;
    }

    /// <summary>
    /// SpavnPlayer must run before SpavnEnemis, because it creates the occupied-point flags and
    /// puts the player first in carList. SetStats runs last because it needs every spawned car in
    /// the list. NeverSleep keeps the screen on during play.
    /// </summary>
    private void Start()
    {
        instance = this;
        playerData = PlayerData.instance;
        playerData.LoadData();
        playerCurretCar = PlayerData.curentCar;
        missionLvl = PlayerData.missionLevel;
        
        Debug.Log("missionLvl" + missionLvl);
        spavnManagerScript.SpavnPlayer(playerCurretCar);
        Debug.Log("Enemi"+ playerData.lvlSetings[missionLvl].enemiNumber);
        spavnManagerScript.SpavnEnemis(playerData.lvlSetings[missionLvl].enemiNumber);
       

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SetStats();
    }
    void SetStats()
    {
        


        foreach (CarInList carinlist in carList)
        {
            // The player branch takes the camera target and playerTransform from carList[0], which
            // is the player because SpavnPlayer added it first. SetStereringType needs
            // playerTransform to be set before it runs.
            if(!carinlist.isBot)
            {
                RCCcam.playerCar = carList[0].GO.transform;
                playerTransform = carList[0].GO.transform;
                SetPlayerStat(carinlist);
                SetStereringType(PlayerData.steeringType);
            }
            else
            {
                SetBotStat(carinlist);
            }
        }
        SetUpSliders();

    }
    private void SetPlayerStat(CarInList carinlist)
    {
        
        // Each stat is the base value plus a per-level step times this car's upgrade count. For
        // example, base HP 100, step 10 and 3 upgrades give 130.
        int HP = playerData.carSetings[carinlist.id].HP + playerData.upStatsValue[0] * playerData.carUpgrade[carinlist.id].up[0];
        int DMG = playerData.carSetings[carinlist.id].DMG + playerData.upStatsValue[1] * playerData.carUpgrade[carinlist.id].up[1];
        int Speed = playerData.carSetings[carinlist.id].Speed + playerData.upStatsValue[2] * playerData.carUpgrade[carinlist.id].up[2];
        int Controll = playerData.carSetings[carinlist.id].Controll + playerData.upStatsValue[3] * playerData.carUpgrade[carinlist.id].up[3];

        Debug.Log("Player stat = " + HP + "||" + DMG + "||" + Speed + "||" + Controll);
        carinlist.carHP.StartCar(HP, DMG, Speed, Controll,carinlist);
        
          
    }
    private void SetBotStat(CarInList carinlist)
    {
        
        // Bots use the same formula, with the mission's enemyLvL in place of an upgrade count, so
        // a higher enemyLvL raises all four enemy stats together.
        int HP = playerData.carSetings[carinlist.id].HP + playerData.upStatsValue[0] * playerData.lvlSetings[missionLvl].enemyLvL;
        int DMG = playerData.carSetings[carinlist.id].DMG + playerData.upStatsValue[1] * playerData.lvlSetings[missionLvl].enemyLvL;
        int Speed = playerData.carSetings[carinlist.id].Speed + playerData.upStatsValue[2] * playerData.lvlSetings[missionLvl].enemyLvL;
        int Controll = playerData.carSetings[carinlist.id].Controll + playerData.upStatsValue[3] * playerData.lvlSetings[missionLvl].enemyLvL;

        
        carinlist.carHP.StartCar(HP, DMG, Speed, Controll,carinlist);
    }

    /// <summary>
    /// Type 1 enables steering-wheel input, 2 enables the accelerometer, and 3 turns both off; any
    /// other value leaves the controller as it was. The type is stored in PlayerData but not saved
    /// here.
    /// </summary>
    public void SetStereringType(int i)
    {
        PlayerData.steeringType = i;
        var carController = playerTransform.GetComponent<RCCCarControllerV2>();

        if (PlayerData.steeringType == 1)
        {
            carController.steeringWheelControl = true;
            carController.useAccelerometerForSteer = false;
        }

        if (PlayerData.steeringType == 2)
        {
            carController.steeringWheelControl = false;
            carController.useAccelerometerForSteer = true;
        }
        if (PlayerData.steeringType == 3)
        {
            carController.useAccelerometerForSteer = false;
            carController.steeringWheelControl = false;
        }
    }

    public void UpAggro(CarInList carinList)
    {
        // Raises the aggro of the entry matching the attacking car.
        carList[carList.IndexOf(carinList)].aggro++;
    }

    public void RemoveFromList(bool isBot, CarInList carinList)
    {
        // Removing a bot ends the match as a win when only one entry, the player, remains.
        // Removing the player calls Lose however many bots are left.
        if (isBot)
        {
            carList.Remove(carinList);
            if (carList.Count == 1)
            {
                StartCoroutine(Win());
                Debug.Log("win");
            }
        }
        else
        {
            Lose();
            Debug.Log("lose");
        }
    }

    public void Lose()
    {
        StartCoroutine(LoseCorout());
    }
    /// <summary>
    /// After 1.5 s the lose screen appears and half the mission reward is paid, using integer
    /// division: a reward of 75 gives 37.
    /// </summary>
    IEnumerator LoseCorout()
    {
        yield return new WaitForSeconds(1.5f);
        GMHZ_Show.Instance.ShowNow();
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        loseMenu.SetActive(true);
        PlayerData.Gold+= playerData.lvlSetings[PlayerData.missionLevel].revard/2;
        playerData.SaveData();
    }
    /// <summary>
    /// After 1.5 s the win screen appears and the full reward is paid. highestLevel rises by one up
    /// to 39 and is saved. A rate prompt follows missions 1, 3 and 5.
    /// </summary>
    IEnumerator Win()
    {
        yield return new WaitForSeconds(1.5f);
        GMHZ_Show.Instance.ShowNow();
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        winMenu.SetActive(true);
        Debug.Log(PlayerData.Gold);
        PlayerData.Gold += playerData.lvlSetings[PlayerData.missionLevel].revard;
        Debug.Log(PlayerData.Gold);
        if (PlayerData.highestLevel < 39)
        {
            PlayerData.highestLevel++;
        }
        playerData.SaveData();
        if (PlayerData.missionLevel ==1 || PlayerData.missionLevel == 3|| PlayerData.missionLevel == 5)
        {
            TalroDor.VSRATE.RateUsManager.ShowRateUsMessage();
        }
    }

    /// <summary>
    /// id is the bar slot assigned in SetUpSliders; a value of zero or less hides that enemy's bar.
    /// </summary>
    public void ChengeSliderValiue(int id, int value)
    {
        enemiSlidersSliders[id].value = value;
        if(value <= 0)
        {
            enemiSliders[id].SetActive(false);
        }
         
    }

    void SetUpSliders()
    {
        // There are seven bar slots. Slot i shows enemy carList[i + 1], skipping the player at
        // index 0, and that car stores i in idSlider. With 3 enemies carList has 4 entries, so
        // slots 0 to 2 are used and 3 to 6 are hidden. Names are drawn at random and can repeat.
        for (int i = 0; i < 7; i++)
        {
            if(i < carList.Count-1)
            {
                
                carList[i + 1].carHP.idSlider = i;

                enemiSliders[i].SetActive(true);
                enemiSlidersSliders[i].maxValue = carList[i + 1].carHP.maxHP;
                enemiSlidersSliders[i].value = carList[i + 1].carHP.curretHP;
                enemyTexts[i].text = nameStrings[Random.RandomRange(0, nameStrings.Length)];
            }
            else
            {
                enemiSliders[i].SetActive(false);
            }
           
        }
    }
   

  
}
