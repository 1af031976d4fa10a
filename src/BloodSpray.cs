using UnityEngine;

public class BloodSpray : MonoBehaviour
{
    private ParticleSystem bloodParticles;

    // Use this for initialization
    void Start()
    {
        bloodParticles = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called by name through CombatSystem.applyDamage's BroadcastMessage, so renaming it silently
    /// stops the spray.
    /// </summary>
    public void bloodSpray()
    {
        if ( bloodParticles != null ) bloodParticles.Emit(4);
    }
}
