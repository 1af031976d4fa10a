/*
 * Keeps a current and maximum health value and draws a fixed box listing the controls. Start
 * copies the maximum into current health, so a maximum set in the Inspector replaces the
 * initializer of 100.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour {

	public float maxHealthLevel= 100; 
	private float currentHealthLevel = 100;

	// Use this for initialization
	void Start () {
		currentHealthLevel = maxHealthLevel;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public float Health {
		get {
			return currentHealthLevel;
		} 
		// Nothing is clamped here, so values above MaxHealth or below zero are stored as given.
		set {
			currentHealthLevel= value;
		}
	}
	
	public float MaxHealth {
		get {
			return maxHealthLevel;
		}
		set {
			maxHealthLevel = value;
		}
	}

	void OnGUI() {
		GUI.Box (new Rect (10, 10, 200, 150), "Game Info");
		GUI.Label (new Rect (20, 30, 200, 25), "Attack: Left Mouse Button");
		GUI.Label (new Rect (20, 50, 200, 25), "Shoot: Right Mouse Button");
		GUI.Label (new Rect (20, 70, 200, 25), "Reset Position: R");
		GUI.Label (new Rect (20, 90, 200, 25), "Toggle Mouse: M");
		GUI.Label (new Rect (20, 110, 200, 25), "Run: Hold Shift");
		GUI.Label (new Rect (20, 130, 200, 25), "Full Screen: Alt Enter");
	}

}
