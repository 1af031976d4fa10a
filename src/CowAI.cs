/*
 * Steers a cow each frame through CharacterMovement and CombatSystem, choosing by health relative
 * to its starting health. Above 90% it wanders: on about 2% of frames it picks either a forward
 * walk with a random turn or a stop, with a tiny chance to attack. Below that, while the player is
 * near, it turns away and runs, and the same random choice sometimes overrides the escape. The
 * chosen vectors persist between frames and are sent to CharacterMovement every frame.
 */
using UnityEngine;

public class CowAI : MonoBehaviour
{
    private CombatSystem combat;
    private CharacterMovement movement;
    private StatusManager status;

    private Vector3 moveVector = new Vector3(0,0,0);
    private Vector3 aimVector = new Vector3(0,0,0);

    private float startHealth;
    private GameObject playerObj;
    /// <summary>
    /// Compared against squared distance, so the real radius is the square root of 300, about 17.3
    /// units.
    /// </summary>
    private float fleeDistance = 300.0f;

    // Use this for initialization
    void Start()
    {
        combat = gameObject.GetComponent<CombatSystem>();
        movement = gameObject.GetComponent<CharacterMovement>();
        status = gameObject.GetComponent<StatusManager>();
        // Health at spawn is the reference for the 90% threshold.
        if (status != null) startHealth = status.Health;
        playerObj = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (movement != null)
        {
            if (status.Health / startHealth > 0.9f)
            {
                //Cow Ambient
                if (Random.Range(0f, 100f) < 2.0f)
                {
                    // 80% of re-picks walk with a turn rate between -0.6 and 0.6; the rest stop,
                    // and only 0.1% of those also attack.
                    if (Random.Range(0.0f, 1.0f) < 0.8f)
                    {
                        moveVector.z = 0.007f;
                        aimVector = new Vector3(Random.Range(-0.6f, 0.6f), 0.0f, 0.0f);
                    }
                    else
                    {
                        moveVector.z = 0.0f;
                        aimVector = new Vector3(0.0f, 0.0f, 0.0f);
                        if (Random.Range(0f, 100f) < 0.1f && (combat != null))
                        {
                            combat.attack();
                        }
                    }
                }
            }
            else
            {
                //Cow Flee
                if (playerObj != null &&
                    Vector3.SqrMagnitude(transform.position - playerObj.transform.position) < fleeDistance)
                {
                    moveVector.z = 1.0f;
                    // The cross product's y tells which side the player is on. With the player
                    // straight to the right it is -1, which turns left, away from them; straight
                    // ahead or behind it is 0.
                    aimVector.x = Mathf.Clamp(Vector3.Cross(playerObj.transform.position - transform.position, transform.forward).y,-1.0f,1.0f );
                }

                //Cow Chase
                if (playerObj != null &&
                    Vector3.SqrMagnitude(transform.position - playerObj.transform.position) < fleeDistance &&
                    Random.Range(0f, 100f) < 2.0f)
                {
                    // This block runs after the flee block in the same frame, so when its 2% roll
                    // succeeds it replaces the flee vectors with a wander choice.
                    if (Random.Range(0.0f, 1.0f) < 0.8f)
                    {
                        moveVector.z = 0.007f;
                        aimVector = new Vector3(Random.Range(-0.6f, 0.6f), 0.0f, 0.0f);
                    }
                    else
                    {
                        moveVector.z = 0.0f;
                        aimVector = new Vector3(0.0f, 0.0f, 0.0f);
                        if (Random.Range(0f, 100f) < 0.1f && (combat != null))
                        {
                            combat.attack();
                        }
                    }
                }
            }
            // Resent every frame, so a chosen turn keeps turning until the next re-pick.
            movement.setMoveInput(moveVector);
            movement.setAim(aimVector);
        }
    }
}
