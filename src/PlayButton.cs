/*
 * Clicking plays a sound and loads the scene at build index 1. Hovering enlarges the button and
 * its label, and leaving restores both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{

    public GameObject gameObject;
    public GameObject playText;
    public AudioSource audio;
    
    void OnMouseDown()
    {
        audio.Play();
        Application.LoadLevel(1);
    }

    void OnMouseEnter()
    {
        gameObject.transform.localScale = new Vector3(3.1f, 1.1f, 1f);
        // The label grows from 0.05 to 0.06 in x and y; z is left at 0.05.
        playText.transform.localScale = new Vector3(0.06f, 0.06f, 0.05f);
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale = new Vector3(3f, 1f, 1f);
        playText.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
    }
}
