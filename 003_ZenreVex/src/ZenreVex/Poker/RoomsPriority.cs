namespace ZenreVex.Poker
{
    /// <summary>
    /// Priority of a room in the rooms lists: supported rooms go first (RoomsExtensions.Priority);
    /// High is numbered below Low, as RoomsPriorityComparer reads them for its descending sorts
    /// </summary>
    public enum RoomsPriority
    {
        High,
        Low
    }
}
