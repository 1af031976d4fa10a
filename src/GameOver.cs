using UnityEngine;

public class GameOver : MonoBehaviour
{
    public GUISkin MySkin;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        GUI.skin = MySkin;
        // Returns to scene 0, the first scene in the build list.
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 65, 200, 30), "Ok")) Application.LoadLevel(0);
    }
}
