using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Clicking plays a sound, destroys the object named "GameController", and loads scene 1. Hovering
/// widens the button, and leaving restores its width.
/// </summary>
public class RestartButton : MonoBehaviour
{

    public GameObject gameObject;
	public AudioSource audio;
    
    void OnMouseDown()
    {
		audio.Play();
        Destroy(GameObject.Find("GameController"));
        Application.LoadLevel(1);
    }

    void OnMouseEnter()
    {
        gameObject.transform.localScale = new Vector3(4f, 1.1f, 1f);
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale = new Vector3(3.9f, 1f, 1f);
    }
}
