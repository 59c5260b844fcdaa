/*
 * Sets up the level-select menu. Start loads saved data, unlocks level buttons up to the highest
 * level reached, and shows only the selected car model. Choosing a level stores it as the mission,
 * saves, and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{
    public Button[] lvl_buttons;
    public GameObject loadingScreen;
    public bool openAllLevels;

    public GameObject[] cars;

    void Start()
    {
        
        PlayerData.instance.LoadData();
        OpenLevels();
        ShowActiveCar();
        
        
    }

    public void ShowActiveCar()
    {
        int activeCar = PlayerData.curentCar;
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == activeCar)
            {
                cars[i].SetActive(true);
            }
            else
            {
                cars[i].SetActive(false);
            }
        }
    }

    public void OnLvlButton(int lvl)
    {
        PlayerData.missionLevel = lvl;

        PlayerData.instance.SaveData();

        SceneManager.LoadScene("game");
        loadingScreen.SetActive(true);
    }

    public void SetSteering(int type)
    {
        PlayerData.instance.SetSteeringType(type);
    }

    /// <summary>
    /// Unlocks buttons 0 to highestLevel - 1, or all 40 when openAllLevels is set; with
    /// highestLevel 0 none are unlocked. Each unlocked button hides the Image on its second child
    /// and shows its Text.
    /// </summary>
    public void OpenLevels()
    {
        int levelsToOpen = 0;
        if (openAllLevels) { levelsToOpen = 40; }
        else { levelsToOpen = PlayerData.highestLevel; }
        for(int i = 0; i< levelsToOpen; i++)
        {
            lvl_buttons[i].interactable = true;
            lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
            
        }
    }
    

}
