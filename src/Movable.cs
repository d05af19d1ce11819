/*
 * Holds one flag. MoveWASD reads it to decide whether the character may move, and other scripts
 * set or clear it.
 */
using UnityEngine;

public class Movable : MonoBehaviour
{
    public bool value = true;
}
