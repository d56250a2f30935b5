/// <summary>
/// Side selector, with LEFT stored as 0 and RIGHT as 1.
/// </summary>
public enum JoyType
{
    LEFT = 0,
    RIGHT = 1,
}
