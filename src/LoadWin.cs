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
        if (EnemyCount.Boss_2_Defeated && other.tag.Equals("Player"))
        {
            Application.LoadLevel("Win");
        }
    }
}
