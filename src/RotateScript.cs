/*
 * Rotates by m_speed degrees per second, or with useDeltaTime off by a fixed 1/60 step each frame.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
	public Vector3 m_speed = new Vector3(0f, 20f, 0f);
    public bool useDeltaTime = true;

    void Update()
	{
        if (useDeltaTime)
        {
            transform.Rotate(m_speed*Time.deltaTime);
        }
        else
        {
            transform.Rotate(m_speed * (1f/60f));
        }
	
	}
}
