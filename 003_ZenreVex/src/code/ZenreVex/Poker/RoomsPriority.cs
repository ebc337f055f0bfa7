namespace ZenreVex.Poker
{
    /// <summary>
    /// Priority of a room in the rooms lists: supported rooms go first (RoomsExtensions.Priority)
    /// </summary>
    public enum RoomsPriority
    {
        Low,
        High
    }
}
