/*
 * Damps sudden velocity jumps on a rigidbody by comparing its velocity after each physics step
 * with the velocity kept from the step before. When the change exceeds RangeLimitChange, the
 * velocity is replaced with the previous one scaled by downChange. When the change is at least
 * twice the limit, it is scaled by downChange squared instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class kostilBody : MonoBehaviour
{
    public Rigidbody SelfRigidbody;
    public Vector3 curentVelosVector3;
    public Vector3 oldVelosVector3;
    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;

  

    void OnEnable()
    {
        StartCoroutine(updte());
    }

    // Disabling the component alone keeps its coroutines, so OnEnable would start a second one.
    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator updte()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            curentVelosVector3 = SelfRigidbody.velocity;
            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);
            if (distansDelta > RangeLimitChange)
            {
                if (distansDelta < RangeLimitChange * 2)
                {
                    // With limit 0.5 and factor 0.9, an old velocity of (10,0,0) and a new one of
                    // (10.7,0,0) differ by 0.7, so the velocity becomes (9,0,0). A jump of 1.2
                    // gives (8.1,0,0) instead.
                    SelfRigidbody.velocity = new Vector3((oldVelosVector3.x * downChange), (oldVelosVector3.y * downChange), (oldVelosVector3.z * downChange));
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3((oldVelosVector3.x * (downChange*downChange)), (oldVelosVector3.y * (downChange * downChange)), (oldVelosVector3.z * (downChange * downChange)));
                }
            }

            // Stores the velocity after any damping, so the next comparison starts from the
            // corrected value.
            oldVelosVector3 = SelfRigidbody.velocity;
        }
    }
   

    
}
