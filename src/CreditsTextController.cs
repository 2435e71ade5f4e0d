/*
 * Bobs this object up and down at 0.5 units per second between y -1.5 and y 2.15, using a string
 * state. A click flips the state to reverse direction.
 */
using UnityEngine;

public class CreditsTextController : MonoBehaviour {

    public GameObject gameObject;
    private string side;
    private Rigidbody2D rb;
	
	void Start () {

        side = "up";
        rb = GetComponent<Rigidbody2D>();
	
	}
	
	void Update () {

        // The two checks are separate ifs, not else-if. At y 2.2 moving up, the state turns "down"
        // and the block below sets downward velocity in the same frame.
        if (side == "up")
        {
            if (gameObject.transform.position.y < 2.15f)
            {
                rb.velocity = new Vector3(0f, 0.5f, 0f);
            }
            else
            {

                side = "down";

            }
        }

        if (side == "down")
        {

            if (gameObject.transform.position.y > -1.5f)
            {
                rb.velocity = new Vector3(0f, -0.5f, 0f);
            }
            else
            {

                side = "up";

            }

        }
	
	}

    /// <summary>
    /// The new state takes effect on the next Update, before the bound is reached.
    /// </summary>
    void OnMouseDown()
    {

        if (side == "up")
        {
            side = "down";
        }

        else if(side == "down")
        {
            side = "up";
        }

    }

}
