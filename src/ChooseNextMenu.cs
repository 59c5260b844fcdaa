/*
 * When PlayerData.menuSteeringChoose is 1, the start button clears and saves that flag and shows
 * the steering chooser; otherwise it opens chooseMenu.
 */
using UnityEngine;
using UnityEngine.UI;



public class ChooseNextMenu : MonoBehaviour
{
    public GameObject chooseSteering;
    public GameObject chooseMenu;

    public void OnStartButton()
    {
        if(PlayerData.menuSteeringChoose == 1)
        {
            PlayerData.menuSteeringChoose = 0;
            PlayerData.instance.SaveData();
            chooseSteering.SetActive(true);
        }
        else
        {
            chooseMenu.SetActive(true);
        }
    }
}
