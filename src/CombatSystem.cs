/*
 * Handles melee attacks, guarding, taking damage and an on-screen combat log for one character.
 * attack starts the swing animation and a coroutine that, half a cooldown later, raycasts forward.
 * A hit on a character deals rolled damage, and a hit on a Destructible counts one hit against it.
 * How much damage gets through depends on the target's guard state and timing, read from its own
 * CombatSystem. defend toggles the guard under its own cooldown. applyDamage removes health and,
 * at zero, counts enemy deaths, spawns a ragdoll and destroys the object. Each hit goes into a
 * five-entry ring buffer that OnGUI draws oldest first.
 */
using UnityEngine;
using System.Collections;

public class CombatSystem : MonoBehaviour
{
    public GameObject ragdoll;
    public Vector3 attackPos = Vector3.zero;

    private float attackRange = 5.0f;
    private string targetName = string.Empty;
    private string targetHealth = string.Empty;
    /// <summary>
    /// Seconds the last-target panel stays on screen after lastUpdate.
    /// </summary>
    private float displayDurationInSeconds = 5.0f;
    private float lastUpdate;
    private float attackTime;
    public float attackDelayInSeconds = 0.7f;
    private float defendTime;
    public float defendDelayInSeconds = 1.5f;
    public int damage_minium = 15;
    public int damage_maximum = 50;

    private Transform transformReference;
    private StatusManager status;
    private CharacterMovement movement;

    /// <summary>
    /// Ring buffer of log lines; combat_index points at the newest entry, and -1 means nothing has
    /// been logged yet.
    /// </summary>
    private string[] combat_list = new string[5];
    private int combat_index = -1;

    private float defense_limit_parry;
    private float defense_limit_block;
    private bool defense_enabled = false;
    public float defense_value = 0.0f;

    private int damage_calculated;

    // Use this for initialization
    void Start()
    {
        lastUpdate = Time.time;
        attackTime = Time.time;
        defendTime = Time.time;
        status = gameObject.GetComponent<StatusManager>();
        movement = gameObject.GetComponent<CharacterMovement>();
        // The player casts from the main camera, so attacks follow where they look; other
        // characters cast from their own transform.
        transformReference = (gameObject.tag.Equals("Player")) ? Camera.mainCamera.transform : gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void attack()
    {
        // Strict cooldown: with the default 0.7 s, a call 0.7 s or less after the last accepted
        // attack is ignored.
        if (Time.time - attackTime > attackDelayInSeconds)
        {
            attackTime = Time.time;
            if (movement != null) movement.attackAnim();
            StartCoroutine(attackDoDamage());
        }
    }

    IEnumerator attackDoDamage()
    {
        // Damage lands halfway through the cooldown, 0.35 s after the attack with defaults, and
        // the ray uses the facing at that moment, not at the click.
        yield return new WaitForSeconds(attackDelayInSeconds / 2.0f);
        RaycastHit hit;

        // attackPos is added in world space and does not rotate with the caster.
        if (Physics.Raycast(transformReference.position + attackPos, transformReference.forward, out hit, attackRange))
        {
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.tag.Equals("Enemy")||hit.collider.gameObject.tag.Equals("Player"))
                {
                    targetName = hit.collider.gameObject.name;
                    var targetCombat = hit.collider.gameObject.GetComponent<CombatSystem>();
                    var targetStatus = hit.collider.gameObject.GetComponent<StatusManager>();

                    if (targetCombat != null && targetStatus != null)
                    {
                        // Both the target's Defense and its guard scale the rolled damage; see
                        // calculate_damage.
                        damage_calculated = calculate_damage(targetCombat.Defense, calculate_shielding(targetCombat));
                        targetCombat.applyDamage(damage_calculated);		//applies damage to that target
                        // Health is read after applyDamage has run, so a killing blow shows 0.
                        targetHealth = targetStatus.Health.ToString();
                        addCombat(this.gameObject.name, targetName, damage_calculated);
                        lastUpdate = Time.time;
                    }
                }
                else if (hit.collider.gameObject.tag.Equals("Destructible"))
                {
                    targetName = hit.collider.gameObject.name;
                    // Destructibles have no defense or guard, so the full roll is logged; the
                    // object counts its own hits in inflictDamage.
                    damage_calculated = calculate_damage(0, 0);
                    var breakme = hit.collider.gameObject.GetComponent<Destructible>();
                    addCombat(this.gameObject.name, targetName, damage_calculated);
                    breakme.inflictDamage(this);
                    lastUpdate = Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Compares this attack's start time with when the target raised its guard. Inside the parry
    /// window the target is stunned and all damage is blocked. Inside the block window all damage
    /// is blocked, and after that damage is halved. With no guard up the result is 0.
    /// </summary>
    private float calculate_shielding(CombatSystem combat)
    {
        if (combat.hasDefenseEnabled())
        {
            if (attackTime - combat.defendTime <= defense_limit_parry)
            {
                combat.trigger_stun();
                return 1.0f;
            }
            else if (attackTime - combat.defendTime <= defense_limit_block)
            {
                return 1.0f;
            }
            else
            {
                return 0.5f;
            }
        }
        else
        {
            return 0.0f;
        }
    }

    private int calculate_damage(float defense_value, float shield_value)
    {
        if (shield_value < 1.0f)
        {
            // Swapped bounds are handled by lowering the minimum, and the change stays in the
            // field.
            if (damage_maximum < damage_minium) damage_minium = damage_maximum;
            // Random.Range on ints excludes the top, so the roll runs from damage_minium to
            // damage_maximum, both included.
            int damage_random = Random.Range(damage_minium, damage_maximum + 1);
            // Example: shield 0.5, defense 0.2 and a roll of 40 give 0.5 * 0.8 * 40 = 16; the int
            // cast truncates, so 16.8 would also become 16.
            return (int)((1.0f - shield_value) * (1.0f - defense_value) * damage_random);
        }
        else
        {
            return 0;
        }
    }

    public void trigger_stun()
    {

    }

    public void defend(bool enabled)
    {
        // Raising needs the guard to be down and more than defendDelayInSeconds to have passed
        // since it was last raised.
        if (enabled == true && defense_enabled == false &&
            (Time.time - defendTime) > defendDelayInSeconds)
        {
            defense_enabled = enabled;
            if (movement != null) movement.defendAnim_On();
            defendTime = Time.time;
        }
        else if (enabled == false && defense_enabled == true &&
                ((Time.time - defendTime) > defendDelayInSeconds))
        {
            // Lowering is also timed from the raise. Released 0.5 s after raising, with the 1.5 s
            // default, the repeated defend(false) calls are ignored until 1.5 s have passed, and
            // then the guard drops.
            defense_enabled = enabled;
            if (movement != null) movement.defendAnim_Off();
        }
    }

    void applyDamage(float damage)
    {
        // Reaches every component on this object or its children that has a bloodSpray method, and
        // none is required.
        BroadcastMessage("bloodSpray", SendMessageOptions.DontRequireReceiver);
        if (status != null)
        {
            status.Health -= damage;
            // At zero or below, health is pinned to 0. The enemy counter is told only for
            // Enemy-tagged objects, a ragdoll is spawned at this object's position and rotation,
            // and the object is destroyed.
            if (status.Health <= 0)
            {
                status.Health = 0;
                targetName = string.Empty;
                if (tag.Equals("Enemy")) EnemyCount.arenaEnemyDied();
                if (ragdoll != null) Object.Instantiate(ragdoll, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }

    void applyHealth(float health)
    {
        if (status != null)
        {
            status.Health += health;
            // Healing is capped at MaxHealth.
            if (status.Health > status.MaxHealth) status.Health = status.MaxHealth;
        }
    }

    void setTargetInfo(StatusManager script)
    {
        if (script != null)
        {
            targetName = script.gameObject.name;
            targetHealth = script.Health.ToString();
            lastUpdate = Time.time;
        }
    }

    public void addCombat(string attacker, string target, int damage)
    {
        string combat_string = attacker + " attacked " + target + " for " + damage + " damage.";
        // Advance with wrap-around: from -1 the first line lands in slot 0, and after slot 4 the
        // next goes back to 0, overwriting the oldest.
        if (combat_index >= (combat_list.Length - 1))
        {
            combat_index = 0;
        }
        else
        {
            combat_index++;
        }
        if (combat_index < combat_list.Length)
        {
            combat_list[combat_index] = combat_string;
        }
    }

    public void addCombat(string attacker, string text, string target)
    {
        // Same ring buffer as the damage overload, for free-form lines such as Destructible's
        // destroy message.
        string combat_string = attacker + " " + text + " " + target + ".";
        if (combat_index >= (combat_list.Length - 1))
        {
            combat_index = 0;
        }
        else
        {
            combat_index++;
        }
        if (combat_index < combat_list.Length)
        {
            combat_list[combat_index] = combat_string;
        }
    }

    public float Defense
    {
        get { return this.defense_value; }
        set { this.defense_value = value; }
    }

    public float DefendTime
    {
        get { return this.defendTime; }
    }

    public bool hasDefenseEnabled()
    {
        return defense_enabled;
    }

    void OnGUI()
    {
        // Shown only while a target is named, and for displayDurationInSeconds after the last hit.
        if (targetName != string.Empty && (Time.time - lastUpdate) < displayDurationInSeconds)
        {
            string displayString = "Attacked " + targetName + " for " + damage_calculated + ".";
            string healthString = "Remaining Health: " + targetHealth;

            GUI.Box(new Rect(10, 170, 200, 50), string.Empty);
            GUI.Label(new Rect(20, 175, 200, 20), displayString);
            GUI.Label(new Rect(20, 195, 200, 20), healthString);

        }

        // The log box starts at 80% of screen height; its 145 pixels hold the header plus five
        // 25-pixel rows starting at offset 20.
        GUI.Box(new Rect(10, 0.8f * Screen.height, 250, 145), "Combat");
        GUI.contentColor = Color.blue;
        float heightval = 20;

        // Oldest first: slots after combat_index, then slots 0 through combat_index, so the newest
        // line is drawn last.
        int i = combat_index;
        if (i >= 0)
        {
            i++;
            for (; i < combat_list.Length; ++i)
            {
                GUI.Label(new Rect(20, 0.8f * Screen.height + heightval, 250, 20), combat_list[i]);
                heightval += 25.0f;
            }

            i = 0;

            for (; i <= combat_index; ++i)
            {
                GUI.Label(new Rect(20, 0.8f * Screen.height + heightval, 250, 20), combat_list[i]);
                heightval += 25.0f;
            }
        }
    }

}
