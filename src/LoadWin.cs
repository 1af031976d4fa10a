using UnityEngine;

public class LoadWin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Nothing happens here yet even when the condition holds.
        if (EnemyCount.Boss_2_Defeated && other.tag.Equals("Player"))
        {
        }
    }
}
