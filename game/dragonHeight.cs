using UnityEngine;

/// <summary>
/// Lifts the dragon to its flying height and brings it back down to the ground, gradually as
/// frames pass.
/// </summary>
[System.Serializable]
public class dragonHeight : MonoBehaviour
{
	public float flyingHeight = 5.0f;
	public float groundHeight = 0.0f;
	public float speed = 2.0f;
	float desHeight;

	public virtual void Awake ()
	{
		desHeight = transform.position.y;
	}

	public virtual void Update ()
	{
		Vector3 position = transform.position;
		position.y = Mathf.MoveTowards(position.y, desHeight, speed * Time.deltaTime);
		transform.position = position;
	}

	public virtual void StartFlying ()
	{
		desHeight = flyingHeight;
	}

	public virtual void StartGround ()
	{
		desHeight = groundHeight;
	}
}
