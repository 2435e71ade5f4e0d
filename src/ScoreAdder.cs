/*
 * Moves a score trigger left at the shared obstacle speed and adds one point when a
 * "Player"-tagged collider enters it.
 */
using UnityEngine;

public class ScoreAdder : MonoBehaviour
{

    public GameController gameContr;
    public GameObject gO;
    private Rigidbody2D rb;
    private float speed;

    // Use this for initialization
    void Start()
    {
        gameContr = GameObject.Find("Main Camera").GetComponent<GameController>();
        rb = gO.GetComponent<Rigidbody2D>();
        // Speed is read once at Start, so later changes to barrierSpeed do not affect this
        // trigger.
        speed = gameContr.barrierSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = new Vector2(speed, 0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Each separate entry counts, so leaving and re-entering the trigger adds another point.
        if (other.tag == "Player")
        {
            gameContr.AddScore();
        }

    }

}
