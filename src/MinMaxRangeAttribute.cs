/*
 * Attribute that carries min and max limits, used on RangedFloat fields such as SimpleAudioEvent's
 * pitch.
 */
using System;

public class MinMaxRangeAttribute : Attribute
{
    public MinMaxRangeAttribute(float min, float max)
    {
        Min = min;
        Max = max;
    }

    public float Min { get; private set; }
    public float Max { get; private set; }
}
