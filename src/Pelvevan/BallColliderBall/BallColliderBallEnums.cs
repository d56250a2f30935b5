/*
 * Enums for a ball game: animator clip names, AI ball states, effect kinds, skin shop button
 * states and skin categories.
 */
namespace Pelvevan.BallColliderBall
{
    /// <summary>
    /// Eleven clips numbered 0 to 10 in listed order, with two idle variants, Idle and Idle2.
    /// </summary>
    public enum AnimatorEnum
    {
        Hit_Behind = 0,
        Hit_Front = 1,
        Hit_Left = 2,
        Hit_Right = 3,
        Idle = 4,
        Fallow = 5,
        Win = 6,
        Lose = 7,
        Right = 8,
        Left = 9,
        Idle2 = 10,
    }

    public enum BallAIState
    {
        DeadState = 0,
        AttackState = 1,
        HangOutState = 2,
        FindTargetState = 3,
        GoBallisticState = 4,
    }

    public enum EffectEnum
    {
        Birth = 0,
        Colloision = 1,
        Kill = 2,
        Water = 3,
        Magma = 4,
        Win = 5,
        Quickness = 6,
        Fireworks = 7,
        FallSmog = 8,
    }

    public enum SkinButtonEnum
    {
        Now = 0,
        UseButton = 1,
        GoldButton = 2,
        VideoButton = 3,
    }

    public enum SkinSelectEnum
    {
        Person = 0,
        Car = 1,
        Tail = 2,
    }
}
