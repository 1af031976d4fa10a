/*
 * Reads keyboard and mouse each frame and forwards them to CharacterMovement and CombatSystem on
 * the same object, with two display toggles.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    private CombatSystem combat;
    private CharacterMovement movement;

    // Use this for initialization
    void Start()
    {
        combat = gameObject.GetComponent<CombatSystem>();
        movement = gameObject.GetComponent<CharacterMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (movement != null)
        {
            // Movement axes become x and z input in the body's frame; mouse deltas become yaw and
            // pitch change.
            Vector3 moveInput = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            Vector3 aimChange = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);

            movement.setMoveInput(moveInput);
            movement.setAim(aimChange);
        }

        if (Input.GetMouseButtonDown(0) && (combat != null))
        {
            // The attack sound plays on every click, including clicks the attack cooldown rejects.
            if (audio != null) audio.Play();
            combat.attack();
        }

        // defend gets the button state every frame; CombatSystem ignores repeats and applies its
        // own cooldown.
        if (Input.GetMouseButton(1))
        {
            if (combat != null)
            {
                combat.defend(true);
            }

        }
        else
        {
            if (combat != null)
            {
                combat.defend(false);
            }
        }


        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (movement != null) movement.setRun(true);
        }
        else
        {
            if (movement != null) movement.setRun(false);
        }

        // Alt must be held while Return is pressed in the same frame.
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Return))
            Screen.fullScreen = !Screen.fullScreen;

        if (Input.GetKeyDown(KeyCode.M))
            Screen.showCursor = !Screen.showCursor;
    }
}
