/*
 * Destroys the linked target object when this NPC is destroyed, so the target is not left behind.
 */
using UnityEngine;

public class BlobNPC : MonoBehaviour
{
    public Transform target;

    private void OnDestroy()
    {
        if (target != null) Destroy(target.gameObject);
    }
}
