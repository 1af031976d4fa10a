using UnityEngine;

/// <summary>
/// Counts are static so they last across level loads until the main menu starts a new game.
/// </summary>
public class EnemyCount : MonoBehaviour
{
    static private bool boss_1_defeated = false;
    static private bool boss_2_defeated = false;

    public static bool Boss_1_Defeated
    {
        get { return boss_1_defeated; }
        set { boss_1_defeated = value; }
    }

    public static bool Boss_2_Defeated
    {
        get { return boss_2_defeated; }
        set { boss_2_defeated = value; }
    }

    static int arena_enemy_count = 10;
    static int initial_enemy_count = 10;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static int getArenaEnemyCount()
    {
        return arena_enemy_count;
    }

    public static int getArenaEnemyDiedCount()
    {
        return initial_enemy_count - arena_enemy_count;
    }

    public static void resetCounts()
    {
        arena_enemy_count = initial_enemy_count;
        boss_1_defeated = false;
        boss_2_defeated = false;
    }

    public static void arenaEnemyDied()
    {
        // The count never drops below 1; the tenth death loads level 4 instead.
        if (arena_enemy_count > 1) --arena_enemy_count;
        else Application.LoadLevel(4);
    }
}
