/// <summary>
/// What a passenger or the ticket machine hands over: a ticket, all tickets, or an item that opens
/// a station.
/// </summary>
public enum ItemType
{
    NONE,
    TICKET,
    ALL_TICKETS,
    ITEM_1
}
