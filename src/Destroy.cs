using UnityEngine;

/// <summary>
/// Destroys the assigned object one second after this component starts.
/// </summary>
public class Destroy : MonoBehaviour
{

    public GameObject go;

    // Use this for initialization
    void Start()
    {
        // Invoke finds the method by name, so renaming destroy breaks it silently.
        Invoke("destroy", 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void destroy()
    {

        Destroy(go);

    }
}
