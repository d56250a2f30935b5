/*
 * Hook phases, from None at 0 through End at 6, numbered in listed order.
 */
namespace Pelvevan.GouFei
{
    public enum Hook_Stage
    {
        None = 0,
        Idle = 1,
        Start = 2,
        Forward = 3,
        Return = 4,
        Back = 5,
        End = 6,
    }
}
