/*
 * Clears the animator's GF_Attack flag each time the attached animation state is entered.
 */
using UnityEngine;
public class GF_SM_Attack : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("GF_Attack", false);
    }

    
}
