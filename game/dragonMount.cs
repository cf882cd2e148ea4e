using UnityEngine;

[System.Serializable]
public class dragonMount : MonoBehaviour
{
	public GameObject humanModel;
	public GameObject dragonRiderModel;
	public GameObject demoCamera;
	public GameObject demoCanvas;
	public Animator dragonAnimator;

	/// <summary>
	/// Only a collider tagged Player swaps the walking human for the rider, demo camera and canvas.
	/// </summary>
	public virtual	void OnTriggerEnter( Collider other  ) //   Message received when the object this script is attached tou trigger something..
	{
		if (other.tag == "Player")
		{
			humanModel.SetActive(false);
			dragonRiderModel.SetActive(true);
			demoCamera.SetActive(true);
			demoCanvas.SetActive(true);
			dragonAnimator.SetTrigger("mount");
		}
	}
}
