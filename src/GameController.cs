/*
 * Runs the play scene: it places the first background, then counts frames down to drop one of four
 * random obstacle prefabs at x 10. Other objects call AddScore and LoseLife on it. It shows lives
 * by scaling four HP icons, and at zero lives it resets PlayerController's static position and
 * loads scene 3. The spawn interval shrinks by 0.1 frame after each spawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public GameObject Back;
    public GameObject gO;
    public GameObject barrier1;
    public GameObject barrier2;
	public GameObject barrier3;
	public GameObject barrier4;
    public GameObject scoreText;
	public GameObject HP1;
	public GameObject HP2;
	public GameObject HP3;
	public GameObject HP4;
    public float barrierSpeed = -5f;
    /// <summary>
    /// Counts frames, not seconds, so obstacle spacing depends on frame rate. It starts at 0, so
    /// the first obstacle spawns on the first Update.
    /// </summary>
    private float time2gen;
    /// <summary>
    /// Static, so it is shared across instances; Start assigns it before AddScore can run.
    /// </summary>
    private static Text sText;
    /// <summary>
    /// First interval becomes 599.9, so the next spawn comes after about 600 frames, then slightly
    /// fewer each time.
    /// </summary>
    private float time2genConst= 600f;
    public int score;
	/// <summary>
	/// With the default of 1, the first LoseLife call drops it to 0 and ends the game unless the
	/// Inspector sets more.
	/// </summary>
	public int hp= 1;
	/// <summary>
	/// Static flag set to 1 on every spawn except the first; this class never reads or clears it.
	/// </summary>
	public static int next;
	public int currentElement;
	private bool firstTime =true;
	private int blink;
	private Animator anim;
	private PlayerController player;

    // Use this for initialization
    void Start()
    {
		Instantiate(Back, new Vector2(11, 0), Back.transform.rotation);
		anim = GameObject.Find("Player").GetComponent<Animator>();
		player = GameObject.Find("Player").GetComponent<PlayerController>();
        sText = scoreText.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

        if (time2gen <= 0)
        {
            // The integer overload excludes the upper bound, giving 1 to 4, so each of the four
            // prefabs has an equal chance.
            int rand = Random.Range(1, 5);
            if (rand == 1)
            {
				Instantiate(barrier1, new Vector3(10, -2.6f, 0), gO.transform.rotation);
				if(!firstTime){
					next = 1;
				}
				firstTime = false;
            }
            
			else if (rand == 2)
            {
				Instantiate(barrier2, new Vector3(10, -2.6f, 0), gO.transform.rotation);
				if(!firstTime){
					next = 1;
				}
				firstTime = false;
            }

			else if (rand == 3)
			{
				Instantiate(barrier3, new Vector3(10, -2.6f, 0), gO.transform.rotation);
				if(!firstTime){
					next = 1;
				}
				firstTime = false;
			}

			else if (rand == 4)
			{
				Instantiate(barrier4, new Vector3(10, -2.6f, 0), gO.transform.rotation);
				if(!firstTime){
					next = 1;
				}
				firstTime = false;
			}
            time2genConst -= .1f;
            time2gen = time2genConst;
        }

        else if (time2gen > 0)
        {
            time2gen--;
        }

    }

    /// <summary>
    /// Increments the score and rewrites the label as "Score: N".
    /// </summary>
    public void AddScore()
    {
        score++;
        sText.text = "Score: " + score;
    }

	public void LoseLife()
	{
		// Decrements first, then the branch for the new value sets the icons. For example, 3 goes
		// to 2: HP1 and HP2 shown, HP3 and HP4 hidden. The hp 4 case is reached only when starting
		// at 5.
		hp--;
		anim.SetTrigger("Blink");
		if(hp == 4){
			HP1.transform.localScale = new Vector3(.05f,.05f,1);
			HP2.transform.localScale = new Vector3(.05f,.05f,1);
			HP3.transform.localScale = new Vector3(.05f,.05f,1);
			HP4.transform.localScale = new Vector3(.05f,.05f,1);
		}

		if(hp == 3){
			HP1.transform.localScale = new Vector3(.05f,.05f,1);
			HP2.transform.localScale = new Vector3(.05f,.05f,1);
			HP3.transform.localScale = new Vector3(.05f,.05f,1);
			HP4.transform.localScale = new Vector3(0,0,0);
		}

		if(hp == 2){
			HP1.transform.localScale = new Vector3(.05f,.05f,1);
			HP2.transform.localScale = new Vector3(.05f,.05f,1);
			HP3.transform.localScale = new Vector3(0,0,0);
			HP4.transform.localScale = new Vector3(0,0,0);
		}

		if(hp == 1){
			HP1.transform.localScale = new Vector3(.05f,.05f,1);
			HP2.transform.localScale = new Vector3(0,0,0);
			HP3.transform.localScale = new Vector3(0,0,0);
			HP4.transform.localScale = new Vector3(0,0,0);
		}

		if(hp == 0){
			HP1.transform.localScale = new Vector3(0,0,0);
			HP2.transform.localScale = new Vector3(0,0,0);
			HP3.transform.localScale = new Vector3(0,0,0);
			HP4.transform.localScale = new Vector3(0,0,0);
			// These are static, so they keep their values across scene loads; they are reset here
			// before the game-over scene loads.
			PlayerController.x = 2;
			PlayerController.y = 0;
			Application.LoadLevel(3);
		}
    }
}
