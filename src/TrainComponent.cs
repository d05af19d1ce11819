/*
 * Finds train doors for passengers and blocks departure while anyone is boarding. Doors are
 * collected from children at Start. Both door queries measure distances from a position, sort them
 * in ascending order and pick the nearest, but the random variant takes the second nearest about
 * 20% of the time. Boarding passengers are kept in a set, and canMove holds only while it is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class DistanceToTrainDoor
{
	public float distance;
	public TrainDoorComponent trainDoor;
}

public class TrainComponent : MonoBehaviour
{
	/// <summary>
	/// A set, so adding the same passenger twice still needs only one removal to clear it.
	/// </summary>
	public HashSet<GameObject> boardingList = new HashSet<GameObject>();

	public bool parked;
	public Transform restaurantWagon;
	public Transform[] passangerVagons;
	public static TrainComponent instance;
	TrainDoorComponent[] trainDoors;
	
	private void Start() 
	{
		instance = this;
		trainDoors = GetComponentsInChildren<TrainDoorComponent>();
	}

	public TrainDoorComponent GetRandomClosestTrainDoor( Vector3 position )
	{
		List< DistanceToTrainDoor > trainDoors = new List<DistanceToTrainDoor> {};
		foreach ( TrainDoorComponent door in this.trainDoors )
		{
			trainDoors.Add( new DistanceToTrainDoor
			{
				distance = Vector3.Distance( position, door.transform.position ),
				trainDoor = door
			} );
		}

		if ( trainDoors.Count == 0 )
		{
			return null;
		}

		if ( trainDoors.Count == 1 )
		{
		   	return trainDoors[ 0 ].trainDoor;
		}

		trainDoors.Sort( SortByDistance );
		
		// Random.value lies in [0,1], so values above 0.2 (about 80%) pick the nearest door and
		// the rest pick the second nearest.
		if ( Random.value > 0.2f )
		{
			return trainDoors[ 0 ].trainDoor;
		}

		return trainDoors[ 1 ].trainDoor;
	}

	public  TrainDoorComponent GetClosestTrainDoor( Vector3 position )
	{
		List< DistanceToTrainDoor > trainDoors = new List<DistanceToTrainDoor> {};
		foreach ( TrainDoorComponent door in this.trainDoors )
		{
			trainDoors.Add( new DistanceToTrainDoor
			{
				distance = Vector3.Distance( position, door.transform.position ),
				trainDoor = door
			} );
		}

		if ( trainDoors.Count == 0 )
		{
			return null;
		}

		if ( trainDoors.Count == 1 )
		{
		   	return trainDoors[ 0 ].trainDoor;
		}

		trainDoors.Sort( SortByDistance );

		float distanceDelta = Random.value;

		return trainDoors[ 0 ].trainDoor;
	}
	
	static int SortByDistance(DistanceToTrainDoor d1, DistanceToTrainDoor d2)
	{
		return d1.distance.CompareTo(d2.distance);
	}

	public bool canMove
	{
		get { return boardingList.Count == 0; }
	}
	
	public void AddBoardingPassenger( GameObject passenger )
	{
		boardingList.Add( passenger );
	}

	public void RemoveBoardingPassenger( GameObject passenger )
	{
		boardingList.Remove( passenger );
	}

	public Transform GetRandomVagon()
	{
		// The int overload excludes the upper bound, keeping the index within 0..Length-1; it
		// needs at least one wagon.
		return passangerVagons[Random.Range(0,passangerVagons.Length)];
	}

	void OnDrawGizmos() 
	{
		Gizmos.color = Color.green;

		if ( boardingList.Count > 0 )
		{
			Gizmos.color = Color.red;
		}

		Gizmos.DrawSphere( transform.position + new Vector3( 0f, 4f, 0f ), 2f );
	}
}
