/// <summary>
/// Four station kinds, numbered 0 to 3 in declaration order because no values are given.
/// </summary>
public enum StationType
{
    STATION_1,
    STATION_2,
    STATION_3,
    STATION_4
}
