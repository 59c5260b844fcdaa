/*
 * Deals collision damage from this car when its trigger touches another collider tagged CarBody. A
 * hit counts only if the two cars' velocities differ by more than 5 and this car moves faster than
 * 5. Damage scales with this car's speed and is capped at a third of maxDamage. Each hit raises
 * this car's aggro in GameManager, and the same target cannot be hit again for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerAttak : MonoBehaviour
{
    public GameObject selfGO;

    private Rigidbody selfRB;

    private int maxDamage;
    
    /// <summary>
    /// Read when the component is created, which can be before GameManager.Start, so Start reads it
    /// again.
    /// </summary>
    private GameManager gameManagerSkript = GameManager.instance;
    
    
   
    public CarInList carSelfinList;
  
    GameObject previousTarget;

    void Start()
    {
        selfRB = selfGO.GetComponent<Rigidbody>();
        gameManagerSkript = GameManager.instance;
    }

    public void Initialize(int maxDamage)
    {
        this.maxDamage = maxDamage;
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarBody" && other.gameObject != selfGO && other.gameObject != previousTarget)
        {
            previousTarget = other.gameObject;
            // The same target is ignored for one second. Hitting a new target replaces
            // previousTarget, which lets the earlier target be hit again at once.
            StartCoroutine(CoolDown(previousTarget));
            Rigidbody rbEnemi = other.GetComponent<Rigidbody>();
            float relativeSpeed = System.Math.Abs(Vector3.Distance(selfRB.velocity, rbEnemi.velocity));
            if (relativeSpeed > 5)
            {

                if (System.Math.Abs(selfRB.velocity.magnitude) > 5f)
                {
                    // For example, speed 10, maxDamage 30 and multiplier 0.1 give 30, which is
                    // clamped to 10.
                    float damage = System.Math.Abs(selfRB.velocity.magnitude) * maxDamage * (gameManagerSkript.damageMulnipl);
                    damage = Mathf.Clamp(damage, 0f, maxDamage / 3f);
                    other.GetComponent<CarHP>().TakeDamage((int)damage);
                    gameManagerSkript.UpAggro(carSelfinList);
                }
            }

        }
    }
    IEnumerator CoolDown(GameObject hitTarget)
    {
        yield return new WaitForSeconds(1);
        // A later hit on another car keeps its own block.
        if (previousTarget == hitTarget)
            previousTarget = null;
    }
}
