/*
 * Draws yellow gizmos at the door and at its insideTrainPosition, which must be assigned.
 */
using UnityEngine;

public class TrainDoorComponent : MonoBehaviour
{
	public Transform insideTrainPosition;

	void OnDrawGizmos() 
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere( transform.position, 0.5f );
		Gizmos.DrawWireSphere( insideTrainPosition.position, 0.3f );
	}
}
