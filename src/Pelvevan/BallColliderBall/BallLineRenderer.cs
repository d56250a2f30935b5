/*
 * Appends this object's position, at a fixed height of 0.5, to a LineRenderer on each physics step
 * in which the object overlaps a layer-8 collider while its parent ball moves at a speed above 0
 * and at most 2.
 */
using UnityEngine;

namespace Pelvevan.BallColliderBall
{
    public class BallLineRenderer : MonoBehaviour
    {
        private BallInput ballInput;
        
        private LineRenderer lineRenderer;
        
        private bool _isNewLine;

        private bool isNewLine
        {
            get { return _isNewLine;
            }
            set
            {
                if (value == _isNewLine)
                {
                    return;
                }

                _isNewLine = value;
            }
        }

        /// <summary>
        /// Requires a LineRenderer on this object and a BallInput on it or on an ancestor.
        /// </summary>
        private void Start()
        {
            lineRenderer = GetComponent<LineRenderer>();
            ballInput = transform.GetComponentInParent<BallInput>();
        }

        /// <summary>
        /// Runs once per overlapping collider per physics step, so two overlapping layer-8
        /// colliders add two points per step. Points are only ever appended here.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (other.gameObject.layer == 8)
            {
                Vector3 velocity = ballInput.rigbody.velocity;
                if (velocity.magnitude > 0f)
                {
                    if (ballInput.rigbody.velocity.magnitude <= 2)
                    {
                        isNewLine = true;
                        int count = lineRenderer.positionCount;
                        lineRenderer.positionCount += 1;
                        Vector3 pos = transform.position;
                        pos.y = 0.5f;
                        lineRenderer.SetPosition(count, pos);
                    }
                    else
                    {
                        isNewLine = false;
                    }
                }
                else
                {
                    isNewLine = false;
                }
            }
        }

    }
}
