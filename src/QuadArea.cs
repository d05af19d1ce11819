/*
 * Defines a rectangle on the XZ plane, centred on this transform with full extents given by size.
 * It draws the rectangle as a wire box and can pick random points inside it or clamp points to it.
 * Rotation and scale are ignored.
 */
using UnityEngine;

public class QuadArea : MonoBehaviour
{
    public Vector3 size;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireCube(transform.position, size);
    }

    public Vector3 GetRandomPoint()
    {
        // For size (10,_,4), x falls in 0..10 and z in 0..4, and the next line shifts these to
        // -5..5 and -2..2 around the centre.
        Vector3 pos = new Vector3(Random.Range(0, size.x), 0, Random.Range(0, size.z));
        pos -= new Vector3(size.x/2, 0, size.z/2);

        // Y stays at the transform's height because pos.y is 0.
        return transform.position + pos;
    }

    public Vector3 GetRandomPointInRadius(Vector3 position, float radius)
    {
        // Distance is drawn uniformly, so points gather more densely near position than at the
        // edge of the radius.
        var randomDistance = Random.Range(0f, radius);
        var randomDirAngle = Random.Range(0f, 2f * Mathf.PI);
        var randomDir = new Vector3(Mathf.Cos(randomDirAngle), 0f, Mathf.Sin(randomDirAngle));

        randomDir *= randomDistance;
        // Points that fall outside the area are clamped onto its edge rather than drawn again.
        return LimitWithBounds(position + randomDir);
    }

    public Vector3 LimitWithBounds(Vector3 position)
    {
        Vector3 result = position;
        float maxPosX = transform.position.x + size.x / 2;
        float maxPosZ = transform.position.z + size.z / 2;
        float minPosX = transform.position.x - size.x / 2;
        float minPosZ = transform.position.z - size.z / 2;

        if (result.x > maxPosX) result.x = maxPosX;
        if (result.z > maxPosZ) result.z = maxPosZ;

        if (result.x < minPosX) result.x = minPosX;
        if (result.z < minPosZ) result.z = minPosZ;

        // The height always comes from this transform, whatever the input's y was.
        result.y = transform.position.y;
        return result;
    }
}
