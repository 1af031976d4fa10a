/*
 * On spawn, pushes this object's rigidbody once directly away from the player, with a force of 500
 * times hitForce, 5000 at the default.
 */
using UnityEngine;

public class KillForce : MonoBehaviour
{
    public float hitForce = 10.0f;

    // Use this for initialization
    void Start()
    {
        GameObject target = GameObject.FindGameObjectWithTag("Player");
        if (rigidbody != null && target != null)
        {
            Vector3 force = transform.position - target.transform.position;
            force.Normalize();
            force *= 500.0f * hitForce;
            rigidbody.AddForce(force);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
