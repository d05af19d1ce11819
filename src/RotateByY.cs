/*
 * Spins its object about the local y axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateByY : MonoBehaviour
{
    public float speed = 10f;

    void Start()
    {
    }

    void Update()
    {
        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y + speed*Time.deltaTime, this.transform.localEulerAngles.z);
    }

}
