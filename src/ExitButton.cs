/*
 * Clicking plays a sound and quits the application. Hovering enlarges the button and its label,
 * and leaving restores both.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{

    public GameObject gameObject;
    public GameObject exitText;
    public AudioSource audio;
    
    void OnMouseDown()
    {
        audio.Play();
        // Application.Quit is ignored when running inside the Unity editor.
        Application.Quit();
    }

    void OnMouseEnter()
    {
        gameObject.transform.localScale = new Vector3(3.4f, 1.1f, 1f);
        exitText.transform.localScale = new Vector3(0.06f, 0.06f, 0.05f);
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale = new Vector3(3.3f, 1f, 1f);
        exitText.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
    }
}
