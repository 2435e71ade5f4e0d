/*
 * Moves a jump trigger left at the shared obstacle speed. On contact it makes the player jump if
 * PlayerController.correct is set, and makes the object found as "Enemy1" jump when an
 * "Enemy"-tagged collider enters.
 */
using UnityEngine;

public class JumpController : MonoBehaviour
{

    public PlayerController playerController;
    private Rigidbody2D rb;
    private float speed;
    public GameController gameController;
    public EnemyController enemy;

    // Use this for initialization
    void Start()
    {
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        rb = GetComponent<Rigidbody2D>();
        gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        speed = gameController.barrierSpeed;
        // Found once at Start, so any "Enemy"-tagged collider makes this one Enemy1 jump.
        enemy = GameObject.Find("Enemy1").GetComponent<EnemyController>();
    }

    // Update is called once per frame
    void Update()
    {

        rb.velocity = new Vector2(speed, 0f);

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // correct is read at the moment of contact, so the player jumps only if it is already true
        // when the trigger is entered.
        if (other.tag == "Player" && playerController.correct){
            playerController.jump();
		}
		if(other.tag == "Enemy"){
			enemy.Jump();
		}
    }
}
