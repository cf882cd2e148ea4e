/*
 * Drives a dragon's Animator through named triggers, one public method per animation, and eases a
 * head layer's weight toward a target value each frame. SwitchToFlying and SwitchToGround also
 * call StartFlying or StartGround on the target's dragonHeight component. The head actions work in
 * three steps: they raise the head layer to full weight, fire their trigger, then poll every 0.1
 * seconds until the head layer reaches its FlyIdle state. At that point the weight target drops
 * back to zero and polling stops. Start must run before any other method, because it fetches the
 * Animator from target and replaces whatever was assigned.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class dragon_animationControl : MonoBehaviour
{
	public GameObject target;
	public Animator animControl;
	public bool isStatue;	
	public bool isWalking;
	public GameObject statuePanel;
	public GameObject groundPanel;
	public GameObject walkingText;
	public int headLayerID = 1;

	/// <summary>
	/// Weight the head layer is eased toward; SetHeadLayerWeight sets it and CheckEndOfClip resets
	/// it to zero.
	/// </summary>
	public float desHeadWeight;

	public virtual void Start ()
	{
		// Overwrites any Animator assigned in the inspector, so target must carry an Animator.
		animControl = target.GetComponent<Animator>();
	}

	public virtual void Update ()
	{
		if ( (desHeadWeight != animControl.GetLayerWeight(headLayerID)) )
		{
			// Each frame closes a fraction deltaTime*2 of the remaining gap; at 60 fps that is
			// about 3.3 percent, so the weight approaches desHeadWeight gradually instead of
			// jumping.
			float weight = Mathf.Lerp(animControl.GetLayerWeight(headLayerID), desHeadWeight, Time.deltaTime*2);
			animControl.SetLayerWeight(headLayerID,weight);
		}
	}

	public virtual void SwitchToFlying()
	{
		target.GetComponent<dragonHeight>().StartFlying();
		animControl.SetTrigger("flyIdle");
	}

	public virtual void SwitchToGround()
	{
		target.GetComponent<dragonHeight>().StartGround();
		animControl.SetTrigger("idle");
	}

	public virtual void Die()
	{
		animControl.SetTrigger("die");
	}

	public virtual	void IdleBreak()
	{
		animControl.SetTrigger("idleBreak");
	}

	public virtual void GotHit1()
	{
		animControl.SetTrigger("gotHit1");
	}
	
	public virtual void GotHit2()
	{
		animControl.SetTrigger("gotHit2");
	}

	public virtual	void Idle()
	{
		animControl.SetTrigger("idle");
	}

	public virtual	void Walk()
	{
		animControl.SetTrigger("walk");
	}

	public virtual    void WalkBackward()
	{
		animControl.SetTrigger("walkBackward");
	}

	public virtual	void TailWhipLeft()
	{
		animControl.SetTrigger("tailWhipLeft");
	}

	public virtual	void TailWhipRight()
	{
		animControl.SetTrigger("tailWhipRight");
	}

	public virtual	void Run()
	{
		animControl.SetTrigger("run");
	}
	public virtual	void BreathFire()
	{
		animControl.SetTrigger("breathFire");
	}
	
	public virtual	void Attack1()
	{
		animControl.SetTrigger("attack1");
	}
	
	public virtual	void Attack2()
	{
		animControl.SetTrigger("attack2");
	}
	
	public virtual	void FlyIdle()
	{
		animControl.SetTrigger("flyIdle");
	}
	
	public virtual	void FlyFast()
	{
		animControl.SetTrigger("flyFast");
	}
	
	public virtual	void FlyAttack()
	{
		animControl.SetTrigger("flyAttack");
	}
	
	public virtual	void Fly()
	{
		animControl.SetTrigger("fly");
	}
	
	public virtual	void FlyBackward()
	{
		animControl.SetTrigger("flyBackward");
	}
	
	public virtual	void FlyBreathFire()
	{
		animControl.SetTrigger("flyBreathFire");
	}
	
	public virtual	void FlyDie()
	{
		animControl.SetTrigger("flyDie");
	}
	
	public virtual	void FlyEndDie()
	{
		animControl.SetTrigger("flyEndDie");
	}
	
	public virtual	void FlyDive()
	{
		animControl.SetTrigger("flyDive");
	}
	
	public virtual	void FlyGlide()
	{
		animControl.SetTrigger("flyGlide");
	}
		
	public virtual	void FlyGotHit()
	{
		animControl.SetTrigger("flyGotHit");
	}

	public virtual	void HeadFire1()
	{
		// Even with a zero delay, the weight changes when the coroutine resumes, not during this
		// call.
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("headFire1");
		// Polling begins after 0.5 seconds; calling again adds another repeating invoke, and the
		// CancelInvoke in CheckEndOfClip stops all of them.
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}

	public virtual	void HeadFire2()
	{
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("headFire2");
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}
	
	public virtual	void LookBackLeft()
	{
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("lookBackLeft");
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}

	public virtual	void LookBackRight()
	{
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("lookBackRight");
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}

	public virtual	void EndLookBackLeft()
	{
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("endLookBackLeft");
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}
	
	public virtual	void EndLookBackRight()
	{
		StartCoroutine(SetHeadLayerWeight(1.0f,0.0f));
		animControl.SetTrigger("endLookBackRight");
		InvokeRepeating("CheckEndOfClip", 0.5f, 0.1f);
	}

	public virtual	IEnumerator SetHeadLayerWeight( float weight ,   float delay  )
	{
		yield return new WaitForSeconds(delay);
		desHeadWeight = weight;
	}

	public virtual	void CheckEndOfClip ()
	{
		// The state name carries the layer prefix, so the controller's layer must be named Head
		// Layer for polling to end.
		if (animControl.GetCurrentAnimatorStateInfo(headLayerID).IsName("Head Layer.FlyIdle"))
		{
			desHeadWeight = 0;
			CancelInvoke("CheckEndOfClip");
		}
	}
}
