namespace MiniShuttlecock
{
    /// <summary>
    /// Where a point lies from another, or which way a stick is pushed.
    /// </summary>
    public enum EDirection
    {
        None,
        Up,
        Down,
        Left,
        Right,
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
    }
}
