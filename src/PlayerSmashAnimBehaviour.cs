using UnityEngine;

public class PlayerSmashAnimBehaviour : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        AudioController.Play("WPN_woosh");
        // Cleared on entry so the exit check sees true only if PlayerHit was set during this
        // state.
        animator.SetBool("PlayerHit", false);
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        bool playerHit = animator.GetBool("PlayerHit");
        // With no hit, PlayerIsHitting_bool is reset; otherwise it stays unchanged.
        if(!playerHit){
            PlayerSmashNAnimations.PlayerIsHitting_bool = false;
        }
    }
}
