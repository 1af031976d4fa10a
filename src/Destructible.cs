/*
 * Makes a prop take several hits. Each inflictDamage call plays the next animation state on the
 * object. The hit after the last state writes a destroy line to the attacker's combat log and
 * removes the object. With two states, hits one and two play them and hit three destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Destructible : MonoBehaviour
{
    private int index = 0;
    private List<AnimationState> animations;

    // Use this for initialization
    void Start()
    {
        // Without an Animation component the list stays null and hits do nothing.
        if (animation != null) animations = new List<AnimationState>(animation.Cast<AnimationState>());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void inflictDamage(CombatSystem combat)
    {
        if (animations != null)
        {
            if (index < animations.Count)
            {
                animation.Play(animations[index].name);
            }
            else
            {
                if (combat != null)
                {
                    if (combat.gameObject.tag.Equals("Player"))
                    {
                        combat.addCombat(combat.gameObject.name, "have destroyed the", this.gameObject.name);
                    }
                    else
                    {
                        combat.addCombat(combat.gameObject.name, "has destroyed the", this.gameObject.name);
                    }
                }
                Destroy(gameObject);
            }
            ++index;
        }
    }
}
