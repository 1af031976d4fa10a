/*
 * Trigger zone leading to scene 2. The player entering loads it once boss 1 is defeated; otherwise
 * a centred warning shows until the player leaves the zone.
 */
using UnityEngine;

public class LoadLevel2 : MonoBehaviour
{
    private bool warn = false;
    private GUIStyle style;
    private GUIContent content;
    private string warning = "You have no reason to come here...";
    private Vector2 size = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        content = new GUIContent(warning);
        // The unstyled text size is used to centre the label, whose drawn width is fixed at 300.
        size = GUIStyle.none.CalcSize(content);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            warn = true;
            if (EnemyCount.Boss_1_Defeated)
            {
                Application.LoadLevel(2);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            warn = false;
        }
    }

    void OnGUI()
    {
        if (warn && !EnemyCount.Boss_1_Defeated)
        {
            GUI.Label(new Rect(Screen.width / 2 - size.x / 2, Screen.height / 2 - size.y / 2, 300, 20), warning);
        }
    }

}
