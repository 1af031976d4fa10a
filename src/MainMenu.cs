/*
 * Main menu. Start clears EnemyCount's static progress, so each visit begins a new game. OnGUI
 * draws four buttons centred horizontally and spaced 40 pixels apart: Play Game on top, then
 * Castle Level, Instructions and Quit.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GUITexture Wallpaper;
    public GUIText Directions1;
    public GUIText Directions2;
    public GUIText Directions3;
    public GUIText Directions4;
    public GUIText Directions5;
    public GUIText Directions6;
    public AudioClip First;
    public GUISkin MySkin;
    public string stringToEdit = "Directions:\n W-Forward\n D-Right\n" + " A-Left\n S-Down\n Left Mouse-Basketball\n Right Mouse Apples ";

    // Use this for initialization
    void Start()
    {
        EnemyCount.resetCounts();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        GUI.skin = MySkin;
        // Make a Quit button.
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 65, 200, 30), "Quit"))
        {
            Application.Quit();
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 25, 200, 30), "Instructions"))
        {
            // Only enables the six direction texts; nothing here hides them again.
            Directions1.enabled = true;
            Directions2.enabled = true;
            Directions3.enabled = true;
            Directions4.enabled = true;
            Directions5.enabled = true;
            Directions6.enabled = true;
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 15, 200, 30), "Castle Level"))
        {
            Wallpaper.enabled = false;
            // Jumps straight to scene 2, which LoadLevel2 otherwise opens only after boss 1 is
            // defeated.
            Application.LoadLevel(2);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 55, 200, 30), "Play Game"))
        {
            Wallpaper.enabled = false;
            Application.LoadLevel(1);
        }
    }
}
