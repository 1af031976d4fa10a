using UnityEngine;

public class ShieldAnimation : MonoBehaviour {

	private GameObject trackShield;

	// Use this for initialization
	void Start () {
		trackShield = GameObject.FindWithTag("Right Arm");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Runs after animation has posed the arm, so the shield matches this frame's pose.
	/// </summary>
	void LateUpdate(){
		transform.rotation = trackShield.transform.rotation;
		transform.Rotate (0f , 0f, 90f);
		transform.position = trackShield.transform.position;
	}
}
