/*
 * Marker component that Road collects from its children as road tiles.
 */
using UnityEngine;

public class RoadTile : MonoBehaviour
{
}
