/*
 * Clicking plays a sound and loads the scene at build index 2. Hovering enlarges both the button
 * and its label, and leaving restores their sizes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsButton : MonoBehaviour
{

    public GameObject gameObject;
    public GameObject creditsText;
    public AudioSource audio;
    
    void OnMouseDown()
    {
        audio.Play();
        Application.LoadLevel(2);
    }

    void OnMouseEnter()
    {
        gameObject.transform.localScale = new Vector3(3.6f, 1.1f, 1f);
        // The label grows from 0.05 to 0.06 in x and y only; z stays at 0.05.
        creditsText.transform.localScale = new Vector3(0.06f, 0.06f, 0.05f);
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale = new Vector3(3.5f, 1f, 1f);
        creditsText.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
    }
}
