using UnityEngine;

public class SwordAnimation : MonoBehaviour {

	private GameObject trackSword;

	// Use this for initialization
	void Start () {
		trackSword = GameObject.FindWithTag("sword_follow");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Runs after animation, so the sword follows this frame's hand pose.
	/// </summary>
	void LateUpdate(){
		transform.rotation = trackSword.transform.rotation;
		transform.Rotate (0f , 90f, 90f);
		transform.position = trackSword.transform.position;
	}
}
