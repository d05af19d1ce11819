/*
 * Calls HandyFunctions.RotateTowards toward the target's forward on each gizmo draw, so it runs in
 * the editor.
 */
using UnityEngine;

public class RotationTester : MonoBehaviour
{
    public Transform target;

    void Start()
    {
    }

    void Update()
    {
    }


	void OnDrawGizmos() 
	{
		if (target)
		{
			HandyFunctions.RotateTowards(transform, target.forward, 0.5f);
		}

	}
}
