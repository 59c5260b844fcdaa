/*
 * Trigger zone that kills any CarBody entering it: the huge damage forces HP to 0 and runs the
 * death handling, then the object is deactivated.
 */
using UnityEngine;

public class DedCollider : MonoBehaviour
{
    private GameManager gameManagerScript;
    private void Start()
    {
        gameManagerScript = GameManager.instance;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag== "CarBody")
        {
            other.GetComponent<CarHP>().TakeDamage(999999);
            other.gameObject.SetActive(false);
        }
    }
    void Update()
    {

    }
}
