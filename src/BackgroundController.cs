/*
 * Scrolls a background tile left at one unit per second. It spawns one follow-on copy at x 28.8
 * once it passes x -11, and destroys itself past x -28.8.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{

	public GameObject gO;
	private Rigidbody2D rb;
	public GameObject Back;
	/// <summary>
	/// Stops each tile from spawning more than one successor, because Update runs every frame while
	/// the tile stays left of -11.
	/// </summary>
	private bool Copied;
	
	// Use this for initialization
	void Start()
	{
		rb = gO.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update()
	{

		rb.velocity = new Vector3(-1f,0,0);

		if(!Copied){
			if(gO.transform.position.x < -11f){
				Instantiate(Back, new Vector3(28.8f,0), Back.transform.rotation);
				Copied = true;
			}
		}
		if(gO.transform.position.x < -28.8f){
			Destroy(gO);
		}

	}
}
