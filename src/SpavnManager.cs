/*
 * Places the player car and the enemy cars on spawn points and adds each to GameManager.carList,
 * player first. SpavnPlayer must run first: it creates the occupied-point flags and the list of
 * used car ids, and it picks the player's point. SpavnEnemis then spaces one to four enemies at
 * fixed offsets around the player's point, or uses the lowest free points for other counts. Each
 * enemy model is chosen to differ from the ids in the used list.
 */
using UnityEngine;


public class SpavnManager : MonoBehaviour
{

    private PlayerData playerData;

    public Transform[] spavnPoints;
    /// <summary>
    /// Occupied flags for the eight points, created by SpavnPlayer.
    /// </summary>
    private bool[] spavns;
    private int playerPoz;

    public GameObject[] PlayersCars;
    public GameObject[] EnemyCars;
    /// <summary>
    /// Holds the player's car id followed by -1 entries; HaveThisCar scans all 12.
    /// </summary>
    int[] idOfChoisenCars;


    public GameManager gameManagerScript = GameManager.instance;


 
    public void SpavnPlayer(int playerCarId)
    {
       
        spavns = new bool[8];
        idOfChoisenCars = new int[]{playerCarId, -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1 };

        playerData = PlayerData.instance;
        // Random.Range with ints excludes the upper bound, so this yields 0 to 6.
        playerPoz = Random.Range(0, 7);
        Debug.Log("playerCarId" + playerCarId + "  " + PlayersCars[playerCarId]);
        Debug.Log("playerPoz" + playerPoz + " " + spavnPoints[playerPoz].position);
        spavns[playerPoz] = true;

        GameObject GO = Instantiate(PlayersCars[playerCarId], spavnPoints[playerPoz].position, spavnPoints[playerPoz].rotation);
        CarInList carInList = new CarInList(GO, GO.GetComponent<CarHP>(), 1, false, playerCarId);
        gameManagerScript.carList.Add(carInList);
        Debug.Log("playerPoz spavn id" + playerPoz);
    }

    public void SpavnEnemis(int numbersOfEnemy)
    {
        // Fixed offsets for up to four enemies. For example, with the player at point 6 and two
        // enemies, NextInt(3) gives 1 and NextInt(5) gives 3.
        switch (numbersOfEnemy)
        {
            case 1:
                CreateEnemy(NextInt(4));
                break;
            case 2:
                CreateEnemy(NextInt(3));
                CreateEnemy(NextInt(5));
                break;
            case 3:
                CreateEnemy(NextInt(2));
                CreateEnemy(NextInt(4));
                CreateEnemy(NextInt(6));
                break;
            case 4:
                CreateEnemy(NextInt(1));
                CreateEnemy(NextInt(3));
                CreateEnemy(NextInt(5));
                CreateEnemy(NextInt(7));
                break;
            default:
                CreateRandom(numbersOfEnemy);
                break;
        }
    }

    /// <summary>
    /// Steps that many points forward from the player, wrapping from 7 back to 0.
    /// </summary>
    int NextInt(int steps)
    {
        int num = playerPoz;
        while(steps > 0)
        {
            steps--;
            num++;
            if(num >= 8)
            {
                num = 0;
            }
        }
        return num;
    }

    /// <summary>
    /// Each enemy takes the lowest-numbered free point. With 0 enemies nothing spawns, and once all
    /// eight points are taken further enemies get no car.
    /// </summary>
    private void CreateRandom(int numbersOfEnemy)
    {
        for (int j = 0; j < numbersOfEnemy; j++)
        {
            int i = Random.Range(0, 7);
            
            bool created = false;
            for (int k = 0; k < 8; k++)
            {

                i++;
                if (i >= 8)
                {
                    i = 0;
                }

                if (!created && !spavns[k])
                {
                    created = true;
                    CreateEnemy(k);
                }
            }
        }
    }

    void CreateEnemy(int spavnId)
    {
        // The point is marked first so CreateRandom will not reuse it.
        spavns[spavnId] = true;
        int choiseEn = ChoiseEnemiCar();
        GameObject GO = Instantiate(EnemyCars[choiseEn], spavnPoints[spavnId].position, spavnPoints[spavnId].rotation);
        CarInList carInList = new CarInList(GO, GO.GetComponent<CarHP>(), 1, true, choiseEn);
        gameManagerScript.carList.Add(carInList);
        Debug.Log("spavn id" + spavnId);
    }

    /// <summary>
    /// Starts at a random id from 0 to 10 and steps forward, wrapping at 12, past any id in
    /// idOfChoisenCars. For example, if the player's id is 4 and the draw is 4, the result is 5.
    /// </summary>
    int ChoiseEnemiCar()
    {
        int num = Random.Range(0, 11);
        bool found = false;
        for (int i = 0; i < 12; i++)
        {
            if (!found)
            {
                if (HaveThisCar(num))
                {
                    num++;
                    if (num >= 12)
                    {
                        num = 0;
                    }
                }
                else
                {
                    found = true;
                }
            }
        }

        return num;
    }

    bool HaveThisCar(int id)
    {
        
        
        bool have = false;
        for (int i = 0; i < 12; i++)
        {
            if (idOfChoisenCars[i] == id)
            {
                have = true;
            }
        }
        return have;
    }
    
}
