using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Opens once at least five arena enemies have died.
        if (EnemyCount.getArenaEnemyDiedCount() >= 5) Destroy(this.gameObject);
    }
}
