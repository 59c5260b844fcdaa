/*
 * Drives the shop screen, which shows one unowned car at a time with its stats and price. The left
 * and right arrows move to the nearest unowned car on either side, skipping owned ones. Buying
 * marks the car owned, takes its price from the gold and saves at once. ShowShop must run first,
 * because it assigns playerData and reloads the save before any navigation. Separately, each
 * IncentivizedComplited event adds 50 gold, and the earn button's state follows GMHZ_Show every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour
{
    private PlayerData playerData;

    /// <summary>
    /// Models are matched to carSetings and carUpgrade by index, so there must be no more of them
    /// than the 12 entries of those tables.
    /// </summary>
    public GameObject[] cars;

    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject youBuyAllCarText;

    public Button buyButton;
    public GameObject buyButtonGO;

    public Text buyText;

    public Text goldText;

    public Slider Stats1;
    public Slider Stats2;
    public Slider Stats3;
    public Slider Stats4;

    public Text up1Text;
    public Text up2Text;
    public Text up3Text;
    public Text up4Text;

    public GameObject toGarageButton;
    public GarageMenu garageMenu;

    public Button earnButton;

    int curentCar = -1;
    int boughtCar;

    /// <summary>
    /// The sliders take the raw stat values, so their ranges must cover numbers up to the highest
    /// in the table.
    /// </summary>
    void ShowStats(int id)
    {
        Stats1.value = playerData.carSetings[id].HP;
        Stats2.value = playerData.carSetings[id].DMG;
        Stats3.value = playerData.carSetings[id].Speed;
        Stats4.value = playerData.carSetings[id].Controll;

        up1Text.text = "Durability  " + playerData.carSetings[id].HP.ToString();
        up2Text.text = "Power  " + playerData.carSetings[id].DMG.ToString();
        up3Text.text = "Speed  " + playerData.carSetings[id].Speed.ToString();
        up4Text.text = "Сontroll  " + playerData.carSetings[id].Controll.ToString();
    }
    /// <summary>
    /// Reloading first makes ownership and gold current before the first unowned car is picked and
    /// the all-bought check runs.
    /// </summary>
    public void ShowShop()
    {
        playerData = PlayerData.instance;
        playerData.LoadData();
        FirstCar();
        CheckAllCarIsBought();

        goldText.text = PlayerData.Gold.ToString();
    }
    /// <summary>
    /// Scanning down from the last index leaves curentCar at the lowest unowned index above 0. For
    /// example, with cars 0 and 1 owned out of four, i=3 and then i=2 match, so it ends at 2. If
    /// nothing matches, curentCar keeps its previous value.
    /// </summary>
    void FirstCar()
    {
        for (int i = cars.Length - 1; i > 0; i--)
        {
            if (!playerData.carUpgrade[i].own)
            {
                curentCar = i;
            }
        }
        Debug.Log(curentCar);
        ShowCurretCar();
        ButtonControl();
    }
    /// <summary>
    /// Walking down from the last index to just above curentCar, the last match is the nearest
    /// unowned car to the right. For example, starting from 1 with 3 and 5 unowned, j=5 and then
    /// j=3 assign, leaving 3.
    /// </summary>
    public void RightButton()
    {
        for (int i = curentCar, j = cars.Length - 1; j > i; j--)
        {
            Debug.Log("cur car " + j);
            if(!playerData.carUpgrade[j].own)
            {
                curentCar = j;
            }
        }

        

        

        ShowCurretCar();
        ButtonControl();
    }
    /// <summary>
    /// Walking up from 0 to just below curentCar, the last match is the nearest unowned car to the
    /// left. For example, starting from 4 with 0 and 2 unowned, it ends at 2.
    /// </summary>
    public void LeftButton()
    {
        for (int i = curentCar, j = 0; j < i; j++)
        {
            if (!playerData.carUpgrade[j].own)
            {
                curentCar = j;
            }
        }


        ShowCurretCar();
        ButtonControl();
    }
    /// <summary>
    /// Each arrow is shown only when some unowned car lies on its side of curentCar, and the garage
    /// button stays hidden until a purchase shows it.
    /// </summary>
    void ButtonControl()
    {
        bool rightOpen = false;
        bool leftOpen = false;

        toGarageButton.SetActive(false);

        for (int j = curentCar + 1; j < cars.Length; j++)
        {
            if (!playerData.carUpgrade[j].own)
            {
                rightOpen = true;
            }
            Debug.Log(rightOpen);

        }

        for(int j = 0; j < curentCar; j++)
        {
            if(!playerData.carUpgrade[j].own)
            {
                leftOpen = true;
            }
           
        }

        if(rightOpen == true)
        {
            rightButton.SetActive(true);
        }
        else
        {
            rightButton.SetActive(false);
        }
        if (leftOpen == true)
        {
            leftButton.SetActive(true);
        }
        else
        {
            leftButton.SetActive(false);
        }

    }
    
    /// <summary>
    /// When nothing is left to buy, curentCar becomes -1 and the buy button is disabled with a
    /// displayed price of 0.
    /// </summary>
    void CheckAllCarIsBought()
    {
        bool allCarIsBought = true;
        for(int i = 0; i < cars.Length; i++)
        {
            if (!playerData.carUpgrade[i].own)
            {
                allCarIsBought = false;
            }
        }

        if(allCarIsBought == true)
        {
            curentCar = -1;
            rightButton.SetActive(false);
            leftButton.SetActive(false);
            youBuyAllCarText.SetActive(true);

            buyButton.interactable = false;
            buyText.text = "0";
        }
        else
        {
            youBuyAllCarText.SetActive(false);
        }
    }
    
    /// <summary>
    /// Only the model at curentCar is activated, and the buy button is enabled when its price is at
    /// most the current gold.
    /// </summary>
    void ShowCurretCar()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            if (curentCar == i)
            {
                 
                cars[i].SetActive(true);
                ShowStats(i);
                buyButtonGO.SetActive(true);
                if (playerData.carSetings[i].prise <= PlayerData.Gold)
                {
                    buyButton.interactable = true;
                }
                else
                {
                    buyButton.interactable = false;
                }

                buyText.text = playerData.carSetings[i].prise.ToString();
            }
            else
            {
                cars[i].SetActive(false);
            }
        }
    }

    public void BuyCar()
    {
        // Nothing happens unless the gold covers the price and the car is still unowned. boughtCar
        // keeps the bought car for ToGarageButton, since CheckAllCarIsBought resets curentCar to -1
        // once it was the last unowned one.
        if (PlayerData.Gold >= playerData.carSetings[curentCar].prise)
        {
            if (!playerData.carUpgrade[curentCar].own)
            {
                playerData.carUpgrade[curentCar].own = true;
                boughtCar = curentCar;
                // Going through the Gold property raises GoldChanged for any other listeners.
                PlayerData.Gold -= playerData.carSetings[curentCar].prise;

                goldText.text = PlayerData.Gold.ToString();
                // Saving right away writes the new ownership and the reduced gold into the binary
                // file.
                playerData.SaveData();

                buyButtonGO.SetActive(false);
                toGarageButton.SetActive(true);

                CheckAllCarIsBought();
            }
        }
    }
    public void ToGarageButton()
    {
        garageMenu.ShowGarage();
        garageMenu.ShowCar(boughtCar);
    }

    void OnEnable()
    {
        // Clearing the listeners first keeps repeated enables from adding EarnButton more than
        // once.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        
        // This is paired with the removal in OnDisable, so a disabled shop gets no reward.
        GMHZ_Show.IncentivizedComplited += GiveReward;
    }

    void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
    }

    /// <summary>
    /// Adds 50 gold per event and saves through the playerData that ShowShop assigned.
    /// </summary>
    void GiveReward()
    {
        PlayerData.Gold += 50;

        goldText.text = PlayerData.Gold.ToString();

        playerData.SaveData();
    }

    void Update()
    {
        // Polled every frame so the button follows GMHZ_Show.IncentivizedAvailable as it changes.
        earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
    }

    public void EarnButton()
    {
        GMHZ_Show.Instance.ShowIncentivized();
    }
}
