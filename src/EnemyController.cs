using UnityEngine;

/// <summary>
/// Enemy that jumps with an animator trigger and an upward impulse.
/// </summary>
public class EnemyController : MonoBehaviour
{

	private Animator anim;
	public GameObject gO;
	private Rigidbody2D rb;

	// Use this for initialization
	void Start()
	{
		anim = gO.GetComponent<Animator>();
		rb = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Jump(){
		anim.SetTrigger("Jump");
		// AddForce uses the default Force mode, so 500 acts over one physics step.
		rb.AddForce(new Vector2(0,500f));
	}
}
