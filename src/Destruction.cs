using UnityEngine;

/// <summary>
/// Destroys the assigned object three seconds after this component starts.
/// </summary>
public class Destruction : MonoBehaviour
{

    public GameObject go;

    // Use this for initialization
    void Start()
    {
        // Invoke finds the method by name, so renaming destroy breaks it silently.
        Invoke("destroy", 3f);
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
