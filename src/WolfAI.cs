/*
 * Steers this character toward the object tagged Player and triggers attacks. Each frame, timers
 * decide whether an attack phase is running. The squared distance to the player then picks a move
 * vector and an aim vector, and both are passed to CharacterMovement. Start must fill the
 * component and player references before Update uses them.
 */
using UnityEngine;

public class WolfAI : MonoBehaviour {

	private CombatSystem combat;
	private CharacterMovement movement;
	private GameObject playerObj;
	private bool attacking;
	private float attackingTime;
	private float attackDelay;
	private Vector3 moveVector = new Vector3 (0.0f, 0.0f, 0.0f);
	private Vector3 aimVector = new Vector3 (0.0f, 0.0f, 0.0f);
	private float fightDistance = 800.0f;
	private float safeDistance = 75.0f;
	private float waitMargin = 40.0f;
	private float attackDistance = 7.00f;
	/// <summary>
	/// Starts true so the first attack phase can begin. It is cleared when a phase starts and set
	/// again only after attack() is called.
	/// </summary>
	private bool attacked = true;
	public float attackDelayTime = 3.5f;

	// Use this for initialization
	void Start () {
		combat = gameObject.GetComponent<CombatSystem> ();
		movement = gameObject.GetComponent<CharacterMovement> ();
		playerObj = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (attacking) {
			attackingTime +=Time.deltaTime;
		}
		if (!attacking) {
			attackDelay +=Time.deltaTime;
		}
		// There is about an 8% chance per frame once the last attack has landed and more than
		// attackDelayTime idle seconds have passed.
		if(Random.Range(0.0f,1.0f)<0.08 && attacked && attackDelay>attackDelayTime){
			attacking = true;
			attacked = false;
			attackDelay =0.0f;
		}
		// attackingTime is reset on each hit, so this ends the phase 0.9 seconds after the hit.
		if (attacked && attackingTime > 0.9f) {
			attacking = false;
		}
		if (movement != null) {
				// All distances are compared squared. 800 is about 28.3 units, safe plus margin
				// (115) is about 10.7, and safe minus margin (35) is about 5.9.
				if(Vector3.SqrMagnitude(transform.position-playerObj.transform.position)>fightDistance){
					if(Random.Range(0f,100f) < 2){
						if (Random.Range(0.0f, 1.0f) < 0.8f) {
								moveVector.z = 0.007f;
								aimVector = new Vector3 (Random.Range (-0.6f, 0.6f), 0.0f, 0.0f);
						} else { 
								moveVector.z = 0.0f;									
								aimVector = new Vector3(0.0f,0.0f,0.0f);
						
						}
				}
				}else{
					if (!attacking) {
							if (playerObj != null && Vector3.SqrMagnitude(transform.position-playerObj.transform.position)>safeDistance+waitMargin){
								moveVector.z = 1.0f;
								// The sign of the cross product's y tells which side of the
								// forward axis the player lies on. Clamping limits the turn input
								// to between -1 and 1.
								aimVector.x = Mathf.Clamp(Vector3.Cross(transform.position-playerObj.transform.position,transform.forward).y,-1.0f,1.0f);
							}
							if (playerObj != null && Vector3.SqrMagnitude(transform.position-playerObj.transform.position)<safeDistance+waitMargin && Vector3.SqrMagnitude(transform.position-playerObj.transform.position)>safeDistance-waitMargin){
								if (Random.Range(0f,100f)< 2) {
										if ( Random.Range(0.0f,1.0f) < 0.8f){
												moveVector.z = 0.007f;
												aimVector = new Vector3(Random.Range(-0.6f,0.6f),0.0f,0.0f);
										} else { 
												moveVector.z = 0.0f;									
												aimVector = new Vector3(0.0f,0.0f,0.0f);
										}
								}
							}
							if(Vector3.SqrMagnitude(transform.position-playerObj.transform.position)<safeDistance-waitMargin){
								moveVector.z = 1.0f;
								if(Random.Range(0f,1.0f)<0.95f){
									if(Random.Range(0f,1.0f)<0.2f){
										aimVector = new Vector3(Random.Range(-2.6f,2.6f),0.0f,0.0f);
									}
								} else {
										aimVector.x = Mathf.Clamp(Vector3.Cross(playerObj.transform.position-transform.position,transform.forward).y,-1.0f,1.0f);
								}
							}
					}else{							
							if (Vector3.SqrMagnitude (transform.position - playerObj.transform.position) > attackDistance) {								
								moveVector.z = 1.0f;
								aimVector.x = Mathf.Clamp(Vector3.Cross(transform.position - playerObj.transform.position, transform.forward).y, -1.0f, 1.0f);
							} else if (Mathf.Abs (Vector3.Cross (playerObj.transform.position - transform.position, transform.forward).y) < 0.1) {							
										combat.attack ();
										attacked = true;
										attackDelay=0.0f;
										attackingTime = 0.0f;
							}
					}
			movement.setMoveInput (moveVector);
			movement.setAim (aimVector);	
			}
		}
	
	}
}
