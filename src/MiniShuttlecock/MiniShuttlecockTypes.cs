/*
 * Shared enums and contracts for a two-player shuttlecock game: ball outcomes, game states, chair
 * sides and skill states, plus one interface for a player and one for the shuttlecock. Both
 * interfaces expose OnUpdate and ResetGame, so players and ball can be ticked and reset through
 * the same calls.
 */
using UnityEngine;

namespace MiniShuttlecock
{
    public enum EBallType
    {
        None = 0,
        BallNet = 1,
        OutBounds = 2,
    }

    public enum EGameState
    {
        None = 0,
        Hall = 1,
        Start = 2,
        BallNet = 3,
        MinOver = 4,
        GameOver = 5,
        Advertising = 6,
        Settle = 7,
        ResetGame = 8,
    }

    public enum EPlayerChair
    {
        None = 0,
        Left = 1,
        Right = 2,
    }

    public enum ESkillState
    {
        None = 0,
        AttackFoot = 1,
        AggravatFoot = 2,
        HangUpsideDown = 3,
    }

    /// <summary>
    /// A player reports its chair and serve position, takes horizontal movement input and attack
    /// calls, and holds a power value that ResetPower resets.
    /// </summary>
    public interface IPlayerBehaviour
    {
        Vector3 GetServeBallPos();
        bool GetAIControl();
        void MoveControl(float Horizontal);
        void Attack();
        void AggravateAttack();
        void Skill_1();
        void OnUpdate();
        void ResetGame();
        void GameOver();
        float GetPowerValue();
        void ResetPower();
        EPlayerChair GetChairType();
    }

    public interface IShuttlecockBehaviour
    {
        void AddForce(Vector3 position, Vector3 addedV, float timeScale, PlayerBehaviour player);
        Vector3 GetShuttlecockPosition();
        Vector2 PerfectAttackPoint(float height);
        Vector3[] GetPath();
        ShuttleSphereCollider GetShuttleCollider();
        void EnterCollider(ShuttleColliderData ColliderData);
        void OnUpdate();
        void ResetGame();
        void Following(Vector3 position);
        void SetPhysicsPathActive(bool Active);
    }
}
