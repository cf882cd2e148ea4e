/*
 * Sets the dragon's flight animation triggers from the joystick's vertical axis. Pushing forward
 * plays forward flight and pulling back plays backward flight. On release it returns to idle,
 * unless the axis is still negative.
 */
using UnityEngine;

public class DrakeAnimations : MonoBehaviour
{
    private Animator animator;
	private int flyIdle;
	private int fly;
	private int flyBackward;

    void Awake()
    {
        // The trigger names are hashed once in Awake, which runs before Start, so the idle trigger
        // fired at the end of Start already has its hash.
        flyIdle = Animator.StringToHash("flyIdle");
        fly = Animator.StringToHash("fly");
        flyBackward = Animator.StringToHash("flyBackward");
}

    void Start()
    {
        GameScript.selectedDragon++;
        animator = GameObject.FindGameObjectWithTag("Dragon").GetComponent<Animator>();
        GameScript.selectedDragon--;
        animator.SetTrigger(flyIdle);
    }

    public void IsTouched(){
        // An axis of exactly zero matches neither branch, so no trigger is set.
        if (ETCInput.GetAxis("Vertical") > 0f)
        {
                animator.SetTrigger(fly);
        }
        else if (ETCInput.GetAxis("Vertical") < 0f)
        {
            animator.SetTrigger(flyBackward);
		}
	}

    public void IsNotTouched(){

        // A negative axis on release leaves the backward trigger in place instead of switching to
        // idle.
        if (ETCInput.GetAxis("Vertical") < 0f)
        {
            return;
		}
        animator.SetTrigger(flyIdle);
	}   

}
