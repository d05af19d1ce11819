/*
 * Serializable min and max pair whose random property returns a float Random.Range between them,
 * with both ends included.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public struct RangedFloat 
{
    public float minValue;
    public float maxValue;

    public float random
    {
        get { return Random.Range(minValue, maxValue); }
    }
}
