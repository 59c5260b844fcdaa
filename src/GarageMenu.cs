/*
 * Drives the garage screen. ShowGarage reads the selected car from PlayerData, shows its model,
 * stats and upgrade prices, and lists buttons for owned cars. A car button previews that car
 * through ShowCar, and the drive button saves it as the selected car. Upgrade buttons spend gold
 * to raise one of four stats up to level 10, saving after each change. The earn button calls
 * GMHZ_Show.ShowIncentivized and grants 50 gold when the completion event fires; that subscription
 * lasts only while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;



public class GarageMenu : MonoBehaviour
{

    private PlayerData playerData;

    public GameObject[] carsButtons;
    public GameObject carButtosHolder;
    public GameObject LeftButton;
    public GameObject RigthButton;
    /// <summary>
    /// Records which side of the car-button strip is showing; it starts on the left.
    /// </summary>
    private bool isLeft = true;


    /// <summary>
    /// The car being previewed, which can differ from PlayerData.curentCar until the drive button
    /// is pressed.
    /// </summary>
    private int currentCar;
    public GameObject[] cars;

    public Slider Stats1;
    public Slider Stats2;
    public Slider Stats3;
    public Slider Stats4;

    public Text upPrise1;
    public Text upPrise2;
    public Text upPrise3;
    public Text upPrise4;

    public GameObject upButton1;
    public GameObject upButton2;
    public GameObject upButton3;
    public GameObject upButton4;

    /// <summary>
    /// Base price per stat. The next upgrade costs the base times (current level + 1).
    /// </summary>
    public int[] priseForeUp;

    public GameObject driveButton;

    public Text goldText;

    public Text up1Text;
    public Text up2Text;
    public Text up3Text;
    public Text up4Text;

    public Button earnButton;



    public void ShowGarage()
    {

        // playerData is set here as well as in Start, so the garage can be shown before Start has
        // run.
        playerData = PlayerData.instance;
        currentCar = PlayerData.curentCar;
        ShowCar(currentCar);
        ShowCarIcons();
        UpgradeGoldText();

    }


    void UpgradeGoldText()
    {
        goldText.text = PlayerData.Gold.ToString();
    }

    public void ShowCar(int id)
    {
        // The drive button appears only when the previewed car is not already the selected one.
        if(id == PlayerData.curentCar)
        {
            driveButton.SetActive(false);
        }
        else
        {
            driveButton.SetActive(true);
        }

        // The previous model is hidden before currentCar changes, so only one car model is active
        // at a time.
        cars[currentCar].SetActive(false);
        currentCar = id;
        cars[currentCar].SetActive(true);
        ShowStats(id);
    }

    void ShowStats(int id)
    {
        

        // Uses the same formula as GameManager.SetPlayerStat, so the garage shows the values the
        // car gets in a match.
        Stats1.value = playerData.carSetings[id].HP + (playerData.upStatsValue[0] * playerData.carUpgrade[id].up[0]);

        Stats2.value = playerData.carSetings[id].DMG + (playerData.upStatsValue[1] * playerData.carUpgrade[id].up[1]);

        Stats3.value = playerData.carSetings[id].Speed +  (playerData.upStatsValue[2] * playerData.carUpgrade[id].up[2]);

        Stats4.value = playerData.carSetings[id].Controll + (playerData.upStatsValue[3] * playerData.carUpgrade[id].up[3]);

        up1Text.text = "Durability  " + (playerData.carSetings[id].HP + (playerData.upStatsValue[0] * playerData.carUpgrade[id].up[0]));
        up2Text.text = "Power  " + (playerData.carSetings[id].DMG + (playerData.upStatsValue[1] * playerData.carUpgrade[id].up[1]));
        up3Text.text = "Speed  " + (playerData.carSetings[id].Speed + (playerData.upStatsValue[2] * playerData.carUpgrade[id].up[2]));
        up4Text.text = "Сontroll  " + (playerData.carSetings[id].Controll + (playerData.upStatsValue[3] * playerData.carUpgrade[id].up[3]));

        // Price of the next level. For example, base 100 at level 2 costs 100 + 200 = 300;
        // OnUpgradeButton charges the same amount.
        upPrise1.text = (priseForeUp[0] + priseForeUp[0] * playerData.carUpgrade[id].up[0]).ToString();
        upPrise2.text = (priseForeUp[1] + priseForeUp[1] * playerData.carUpgrade[id].up[1]).ToString();
        upPrise3.text = (priseForeUp[2] + priseForeUp[2] * playerData.carUpgrade[id].up[2]).ToString();
        upPrise4.text = (priseForeUp[3] + priseForeUp[3] * playerData.carUpgrade[id].up[3]).ToString();

        // Level 10 is the cap, matching the check in OnUpgradeButton, and the button is hidden
        // there.
        if (playerData.carUpgrade[id].up[0] >= 10)
        {
            upButton1.SetActive(false);
        }
        else
        {
            upButton1.SetActive(true);
        }

        if (playerData.carUpgrade[id].up[1] >= 10)
        {
            upButton2.SetActive(false);
        }
        else
        {
            upButton2.SetActive(true);
        }

        if (playerData.carUpgrade[id].up[2] >= 10)
        {
            upButton3.SetActive(false);
        }
        else
        {
            upButton3.SetActive(true);
        }

        if (playerData.carUpgrade[id].up[3] >= 10)
        {
            upButton4.SetActive(false);
        }
        else
        {
            upButton4.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a button only for cars whose upgrade record has own set, indexing carsButtons like
    /// carUpgrade. Scroll arrows appear only when more than six cars are owned, and the visible
    /// arrow points away from the current side.
    /// </summary>
    void ShowCarIcons()
    {
        int countCars = 0;
        for(int i = 0; i < carsButtons.Length; i++)
        {
            if(playerData.carUpgrade[i].own == true)
            {
                carsButtons[i].SetActive(true);
                countCars++;
            }
            else
            {
                carsButtons[i].SetActive(false);
            }
        }

        if(countCars > 6)
        {
            if (isLeft)
            {
                RigthButton.SetActive(true);
                LeftButton.SetActive(false);
            }
            else
            {
                LeftButton.SetActive(true);
                RigthButton.SetActive(false);
            }
        }
        else
        {
            LeftButton.SetActive(false);
            RigthButton.SetActive(false);
        }
    }

    public void OnLeftButton()
    {
        if(!isLeft)
        {
            isLeft = true;
            LeftButton.SetActive(false);
            StartCoroutine(MoveLeft());
        }
    }

    /// <summary>
    /// Moves the strip 20 times by 42.5 units every 0.05 s, 850 units in about a second. The right
    /// arrow returns only after the slide ends, so it cannot be pressed mid-move.
    /// </summary>
    IEnumerator MoveLeft()
    {
        int i = 0;
        while(i < 20)
        {
            i++;
            yield return new WaitForSeconds(0.05f);
            carButtosHolder.transform.localPosition += new Vector3(42.5f, 0f, 0f);
        }
        RigthButton.SetActive(true);

    }

    /// <summary>
    /// Mirror of MoveLeft: the strip moves 850 units the other way, and the left arrow returns at
    /// the end.
    /// </summary>
    IEnumerator MoveRight()
    {
        int i = 0;
        while (i < 20)
        {
            i++;
            yield return new WaitForSeconds(0.05f);
            carButtosHolder.transform.localPosition -= new Vector3(42.5f, 0f, 0f);
        }
        LeftButton.SetActive(true);

    }

    public void OnRightButton()
    {
        if (isLeft)
        {
            isLeft = false;
            RigthButton.SetActive(false);

            StartCoroutine(MoveRight());
        }
    }

    public void OnCarButton(int carId)
    {
        ShowCar(carId);
    }


    /// <summary>
    /// Upgrades stat id of the previewed car, which is not necessarily the selected one. Both the
    /// gold check and the level cap must pass; otherwise nothing changes and no message is shown.
    /// </summary>
    public void OnUpgradeButton(int id)
    {
        Debug.Log("on ap button" + id);
        Debug.Log(currentCar);
        Debug.Log(playerData.carUpgrade[currentCar].up[id]);
        if(priseForeUp[id] + (priseForeUp[id] * playerData.carUpgrade[currentCar].up[id]) <= PlayerData.Gold )
        {
            if (playerData.carUpgrade[currentCar].up[id] < 10)
            {
                PlayerData.Gold -= priseForeUp[id] + (priseForeUp[id] * playerData.carUpgrade[currentCar].up[id]);
                playerData.carUpgrade[currentCar].up[id] = playerData.carUpgrade[currentCar].up[id] + 1;
                playerData.SaveData();
                ShowStats(currentCar);
                UpgradeGoldText();
            }
        }


           
        
        
    }

    /// <summary>
    /// Saves the previewed car as the car used in matches.
    /// </summary>
    public void OnDriveButton()
    {
        PlayerData.curentCar = currentCar;
        playerData.SaveData();
        driveButton.SetActive(false);
    }
    void Start()
    {
        playerData = PlayerData.instance;
    }

    private void OnEnable()
    {
        // Listeners are cleared before adding so that re-enabling does not register EarnButton
        // twice. The reward event is unsubscribed in OnDisable, so a hidden garage does not pay
        // out.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        GMHZ_Show.IncentivizedComplited += GiveReward;
    }
    private void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
    }

    /// <summary>
    /// Adds 50 gold, refreshes the text and saves at once, so the reward survives leaving the
    /// screen.
    /// </summary>
    private void GiveReward()
    {
        PlayerData.Gold += 50;
        UpgradeGoldText();
        playerData.SaveData();
    }

    void Update()
    {
        // Polled every frame so the button follows ad availability as it changes.
        earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
    }


    public void EarnButton()
    {
        GMHZ_Show.Instance.ShowIncentivized();
    }

}
