/*
 * Draws the player's health as a bar near the top-right corner; Update refreshes the fill fraction
 * and OnGUI draws it.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{

    private Vector2 pos = Vector2.zero;
    private Vector2 size = new Vector2(200, 75);
    private float barDisplay;
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;
    private StatusManager status;

    // Use this for initialization
    void Start()
    {
        GameObject target = GameObject.FindWithTag("Player");
        if (target != null) status = target.GetComponent<StatusManager>();
        // Position is set once at Start from the screen size at that time.
        pos = new Vector2(Screen.width * 0.85f, Screen.height * 0.05f);
    }

    // Update is called once per frame
    void Update()
    {
        if (status != null)
        {
            if (status.Health <= status.MaxHealth)
            {
                // Health over MaxHealth, capped at 1 below, so 60 of 100 gives 0.6.
                barDisplay = status.Health / status.MaxHealth;
            }
            else
            {
                barDisplay = 1.0f;
            }
        }
    }

    void OnGUI()
    {
        if (status != null)
        {
            GUI.BeginGroup(new Rect(pos.x, pos.y, size.x, size.y));
            GUI.DrawTexture(new Rect(0, 0, size.x, size.y), progressBarEmpty, ScaleMode.StretchToFill, true, 10.0f);
            // The inner group is narrower than the texture and clips it: at 0.6 only 120 of the
            // 200 pixels of the full texture show.
            GUI.BeginGroup(new Rect(0, 0, size.x * barDisplay, size.y));
            GUI.DrawTexture(new Rect(0, 0, size.x, size.y), progressBarFull, ScaleMode.StretchToFill, true, 10.0f);
            GUI.EndGroup();
            GUI.EndGroup();
        }
    }
}
