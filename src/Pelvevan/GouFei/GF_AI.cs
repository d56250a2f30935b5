/*
 * Drives a GF_Player with no input. Every frame it moves the player along a stored heading. After
 * a random wait of 1 to 9 seconds it picks a new random flat heading, makes the player attack, and
 * draws the next wait.
 */
using UnityEngine;

namespace Pelvevan.GouFei
{
    [RequireComponent(typeof(GF_Player))]
    public class GF_AI : MonoBehaviour
    {
        private GF_Player m_player;
        private Quaternion c_rotation;
        private float m_timer;
        private float m_next;

        private void Awake()
        {
            m_player = GetComponent<GF_Player>();
            m_next = Random.Range(1f, 9f);
            c_rotation = Next();
        }

        private void Update()
        {
            m_player.Move(c_rotation);

            m_timer += Time.deltaTime;
            if (m_timer > m_next)
            {
                m_timer = 0;
                m_next = Random.Range(1f, 9f);
                c_rotation = Next();
                m_player.Attack();
            }
        }

        private Quaternion Next()
        {
            // X and Z are each drawn from -1 to 1 and Y is zero, so the look direction stays on
            // the ground plane.
            Vector3 r = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
            return UnityEngine.Quaternion.LookRotation(r, Vector3.up);
        }
    }
}
