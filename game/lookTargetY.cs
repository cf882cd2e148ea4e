using UnityEngine;

public class lookTargetY : MonoBehaviour {
    Transform dragonCamera;
    // Use this for initialization
    void Start () {

        // GameScript.dragon must be set before this Start runs, or this line throws.
        dragonCamera = GameScript.dragon.GetComponent<Dragon>().camera.transform;
                
		
	}
	
	// Update is called once per frame
	void LateUpdate () {

      

            // Runs in LateUpdate so it aims after this frame's Update movement.
            transform.LookAt(dragonCamera);
        
       
		
	}
}
