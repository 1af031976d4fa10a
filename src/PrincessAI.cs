using UnityEngine;

/// <summary>
/// Princess behaviour placeholder with no logic.
/// </summary>
public class PrincessAI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
