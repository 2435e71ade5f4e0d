/*
 * Clicking plays the assigned sound and loads the scene at build index 0. Hovering widens the
 * assigned object slightly, and leaving restores its size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{

    public GameObject gameObject;
    public AudioSource audio;
    
    void OnMouseDown()
    {
        audio.Play();
        Application.LoadLevel(0);
    }

    void OnMouseEnter()
    {
        gameObject.transform.localScale = new Vector3(3.1f, 1.1f, 1f);
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale = new Vector3(3f, 1f, 1f);
    }
}
