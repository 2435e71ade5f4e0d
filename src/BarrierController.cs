/*
 * Moves an obstacle left at the speed read from the GameController on "Main Camera". It removes
 * the obstacle past x -10, and touching the player costs a life.
 */
using UnityEngine;

public class BarrierController : MonoBehaviour
{

    public GameController gameContr;
    public GameObject gO;
    private Rigidbody2D rb;
    private float speed;

    // Use this for initialization
    void Start()
    {
        gameContr = GameObject.Find("Main Camera").GetComponent<GameController>();
        // Speed is read once here, so later changes to barrierSpeed do not affect obstacles
        // already spawned.
        speed = gameContr.barrierSpeed;
        rb = gO.GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {

        rb.velocity = new Vector2(speed, 0f);

        if (transform.position.x < -10)
        {
            Destroy(gO);
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {

            // After taking a life, destroys the three objects held in PlayerController's static
            // fields r1, r2 and r3, then this obstacle.
            gameContr.LoseLife();
            Destroy(PlayerController.r1);
            Destroy(PlayerController.r2);
            Destroy(PlayerController.r3);
            Destroy(gO);

        }

    }
}
