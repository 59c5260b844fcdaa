/*
 * Turns this object about its local Y axis every frame, at speed degrees per second.
 */
using UnityEngine;



public class CameraRotation : MonoBehaviour
{
    public float speed;
    private Quaternion rightTurn;

 

    void Update()
    {
        rightTurn = Quaternion.Euler(0.0f, Time.deltaTime * speed, 0.0f);
        transform.rotation = transform.rotation * rightTurn;
    }
}
