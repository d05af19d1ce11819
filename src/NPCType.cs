/// <summary>
/// Two NPC kinds. No values are given, so NPC_1 is 0 and NPC_2 is 1.
/// </summary>
public enum NPCType
{
    NPC_1,
    NPC_2
}
