/*
 * Bobs this object between y 1 and y 3.45 at 0.5 units per second, switching direction when it
 * crosses a bound.
 */
using UnityEngine;

public class GameOverTextController : MonoBehaviour {

    public GameObject gameObject;
    private string side;
    private Rigidbody2D rb;
	
	void Start () {

        side = "up";
        rb = GetComponent<Rigidbody2D>();
	
	}
	
	void Update () {

        if (side == "up")
        {
            if (gameObject.transform.position.y < 3.45f)
            {
                rb.velocity = new Vector3(0f, 0.5f, 0f);
            }
            else
            {

                side = "down";

            }
        }

        // This is a separate if, so a switch made above applies the downward velocity in the same
        // frame.
        if (side == "down")
        {

            if (gameObject.transform.position.y > 1f)
            {
                rb.velocity = new Vector3(0f, -0.5f, 0f);
            }
            else
            {

                side = "up";

            }

        }
	
	}

}
