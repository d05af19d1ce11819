/*
 * Spins every child wheel about z to match the train's current speed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Wheels : MonoBehaviour
{
    [SerializeField] private int m_directionWTF = 1;
    private MoveData m_trainMoveData;
    private List<Wheel> m_wheels = new List<Wheel>();

    private void Start()
    {
        m_trainMoveData = Train.instance.GetComponent<MoveData>();
        m_wheels = GetComponentsInChildren<Wheel>().ToList();
    }

    private void Update() 
    {
        foreach (Wheel wheel in m_wheels)
        {
            Vector3 newRotation = wheel.transform.localEulerAngles;
            // The turn is speed over circumference times 360 times deltaTime, e.g. speed 3.14 on a
            // 3.14 circumference gives 360 degrees per second; m_directionWTF sets the sign.
            newRotation.z += m_directionWTF * (((m_trainMoveData.currentSpeed / wheel.circumference) * 360) * Time.deltaTime);
            wheel.transform.localEulerAngles = newRotation;
        }
    }
}
