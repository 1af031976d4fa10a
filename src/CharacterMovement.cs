/*
 * Drives a first-person character each frame. setMoveInput, setAim and setRun store input in
 * fields, and movePlayer turns it into a yaw-only body rotation and a ground move. For the object
 * tagged Player, movePlayer also places the camera at eye height with a walking bob. updateAnimate
 * then blends idle, walk and run by speed. CombatSystem calls the attack and defend animation
 * methods, which use higher animation layers so they play over that blend. Input set after this
 * object's Update takes effect the next frame.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public float lookSpeed = 60.0f;
    public float moveSpeed = 20.0f;
    public float runCoeff = 2.4f;
    public float height = 0.35f;
    public float bobHeight = 0.014f;
    public float bobSpeed = 0.10f;

    public float walkAnimSpeed = 1.0f;
    public float walkAnimRatio = 0.4f;
    public float attackAnimSpeed = 1.0f;

    private const int animWalkBlendSmooth = 10;
    /// <summary>
    /// Window of the last animWalkBlendSmooth controller speeds, oldest at index 0, averaged so the
    /// player's blend does not jitter.
    /// </summary>
    private float[] smoothingVelArray = new float[animWalkBlendSmooth];

    private GameObject mainCam;
    private float moveDist;

    private float smoothedVelocityMag;

    private Vector3 viewPos;
    /// <summary>
    /// Pitch in x and yaw in y, in degrees, added to by setAim and read by movePlayer.
    /// </summary>
    private Vector3 camAng;
    /// <summary>
    /// Holds the raw x/z input between setMoveInput and movePlayer, then is overwritten in place
    /// with the world velocity passed to SimpleMove.
    /// </summary>
    private Vector3 movDirection;

    private CharacterController thisController;
    private StatusManager status;

    private bool isRunning;

    private float defense_animation_speed;

    // Use this for initialization
    void Start()
    {
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        camAng.x = 0.0f;
        camAng.y = 0.0f;
        camAng.z = 0.0f;
        movDirection.x = 0.0f;
        movDirection.y = 0.0f;
        movDirection.z = 0.0f;
        thisController = gameObject.GetComponent<CharacterController>();
        status = gameObject.GetComponent<StatusManager>();

        // Keeps the clip's own speed so defendAnim_On and defendAnim_Off play it forward and in
        // reverse at the same rate; without a defend clip it stays 0.
        if (animation["defend"] != null) defense_animation_speed = animation["defend"].speed;

        smoothingVelArray.Initialize();
    }

    void FixedUpdate()
    {

    }

    // Update is called once per frame
    void Update()
    {
        movePlayer();
        updateAnimate();
    }

    void updateAnimate()
    {
        // Shift the window left by one and append this frame's speed, then average: one frame at 8
        // after nine frames at 0 averages 0.8.
        for (int i = 0; i < animWalkBlendSmooth - 1; i++) smoothingVelArray[i] = smoothingVelArray[i + 1];
        smoothingVelArray[animWalkBlendSmooth - 1] = thisController.velocity.magnitude;
        smoothedVelocityMag = 0;
        for (int i = 0; i < animWalkBlendSmooth; i++) smoothedVelocityMag += smoothingVelArray[i];
        smoothedVelocityMag /= animWalkBlendSmooth;


        // Non-player characters use the raw speed instead of the average, and scale walk and run
        // playback by it.
        if (tag != "Player")
        {
            smoothedVelocityMag = thisController.velocity.magnitude;
            animation["walk"].speed = walkAnimSpeed * smoothedVelocityMag;
            animation["run"].speed = walkAnimSpeed * smoothedVelocityMag;
        }

        // walkRun is the share of idle. With the defaults the threshold is 0.4 * 20 = 8, so speed
        // 0 gives 1, speed 4 gives 0.5, and 8 or more gives 0, where run is also 0.
        float walkRun = Mathf.Min(Mathf.Max(walkAnimRatio * moveSpeed - smoothedVelocityMag, 0.0f) / (walkAnimRatio * moveSpeed), 2.0f);
        float run = Mathf.Max(walkRun - 1.0f, 0.0f);
        walkRun = Mathf.Min(walkRun, 1.0f);

        // At or above the threshold walk fades out and run takes full weight; below it idle and
        // walk split the weight by walkRun.
        if (walkRun == 0.0f)
        {
            animation.Blend("walk", run);
            animation.Blend("run", 1.0f - run);
            animation["idle"].layer = 1;
        }
        else
        {
            animation.Blend("idle", walkRun);
            animation.Blend("walk", 1.0f - walkRun);
            animation["run"].layer = 0;
        }

    }

    void movePlayer()
    {
        // Pitch is held within plus or minus 89 degrees so the camera never looks straight up or
        // down, where LookAt has no stable up direction.
        if (camAng.x > 89.0f) camAng.x = 89.0f;
        if (camAng.x < -89.0f) camAng.x = -89.0f;

        viewPos.x = gameObject.transform.position.x;
        viewPos.y = gameObject.transform.position.y + height + (Mathf.Sin(moveDist * bobSpeed) * bobHeight);
        viewPos.z = gameObject.transform.position.z;
        // Yaw about world up is applied after pitch about Vector3.left, so pitching never tilts
        // the horizon.
        Quaternion camUpAndDown = Quaternion.AngleAxis(camAng.y, Vector3.up) * Quaternion.AngleAxis(camAng.x, Vector3.left);

        Vector3 dir = Vector3.forward;
        dir = camUpAndDown * dir;
        dir.Normalize();
        var aimingAt = viewPos + dir;

        if (tag.Equals("Player"))
            mainCam.transform.LookAt(aimingAt);

        // The camera sits 0.05 units ahead of the eye point along the view direction.
        viewPos = viewPos + (dir * 0.05f);


        if (tag.Equals("Player"))
            mainCam.transform.position = viewPos;

        movDirection.y = 0;
        // Only the direction of the input survives normalizing, so any non-zero input moves at
        // full moveSpeed and zero input stays zero.
        movDirection.Normalize();
        movDirection *= moveSpeed;
        if (isRunning)
        {
            movDirection = movDirection * runCoeff;
        }
        // Input is in the body's own frame; this rotation is still last frame's, since the body is
        // turned a few lines below.
        movDirection = transform.rotation * movDirection;
        // With defaults, walking gives 20 * 20 / 60, about 6.7 units/s, and 16 when running.
        movDirection = movDirection * (20.0f / 60.0f);

        movDirection.y = 0.0f;
        // Flattening the target to the body's own height makes the body turn by yaw only.
        aimingAt.y = gameObject.transform.position.y;
        gameObject.transform.LookAt(aimingAt);

        thisController.SimpleMove(movDirection);
        // The bob advances 60 for each unit walked, whatever the frame rate.
        moveDist += movDirection.magnitude * Time.deltaTime * 60.0f;

        // The eye point is rebuilt from the post-move position so the camera follows this frame's
        // step.
        viewPos.x = gameObject.transform.position.x;
        viewPos.y = gameObject.transform.position.y + height + (Mathf.Sin(moveDist * bobSpeed) * bobHeight);
        viewPos.z = gameObject.transform.position.z;

        aimingAt = viewPos;
        aimingAt += dir;

        viewPos = viewPos + (dir * 0.05f);

        if (tag.Equals("Player"))
            mainCam.transform.position = viewPos;
    }

    public void attackAnim()
    {
        // Rewinding to time 0 restarts the swing even mid-swing; layer 3 ranks it above defend on
        // layer 2 and idle on layer 1.
        smoothedVelocityMag = 0.0f;
        animation["attack1"].speed = attackAnimSpeed;
        animation["attack1"].time = 0.0f;
        animation["attack1"].layer = 3;
        animation.CrossFade("attack1");
    }

    public void defendAnim_On()
    {
        smoothedVelocityMag = 0.0f;
        animation["defend"].speed = defense_animation_speed;
        animation["defend"].time = 0.0f;
        animation["defend"].layer = 2;
        animation.CrossFade("defend");
    }

    public void defendAnim_Off()
    {
        smoothedVelocityMag = 0.0f;
        // Plays the raise backwards from its last frame while fading its weight to 0 over 0.4
        // seconds, so the guard lowers along the same motion.
        animation["defend"].speed = -defense_animation_speed;
        animation["defend"].time = animation["defend"].length;
        animation["defend"].layer = 2;
        animation.Blend("defend", 0.0f, 0.4f);
    }

    public void setRun(bool enabled)
    {
        isRunning = enabled;
    }

    public void setMoveInput(Vector3 moveInput)
    {
        movDirection.x = moveInput.x;
        movDirection.z = moveInput.z;
    }

    public void setAim(Vector3 aimChange)
    {
        // Scaled by Time.deltaTime so turning does not depend on frame rate; horizontal input
        // turns twice as fast as vertical, 120 against 60 degrees per unit per second at the
        // default lookSpeed.
        camAng.y += aimChange.x * 2.0f * lookSpeed * Time.deltaTime;
        camAng.x += aimChange.y * 1.0f * lookSpeed * Time.deltaTime;
    }
}
