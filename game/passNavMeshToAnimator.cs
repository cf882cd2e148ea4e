/*
 * Each frame, feeds a NavMeshAgent's speed plus a fixed offset into the Animator's locomotion
 * parameter, and lets callers send the agent to a Transform's position.
 */
using UnityEngine;

using UnityEngine.AI;


[System.Serializable]

public class passNavMeshToAnimator : MonoBehaviour // Used for passing navmesh velocity to animator
{
	public NavMeshAgent navMeshAgent;
	public Animator charAnimator;
	public float moveOffset = 1.0f;
	


	public virtual void Update()
	{
		charAnimator.SetFloat("locomotion", Vector3.Distance(navMeshAgent.velocity, Vector3.zero) + moveOffset);
	}

	public virtual void SetNavMeshDestination(Transform newTransform)
	{
		navMeshAgent.destination = newTransform.position;
	}
}
