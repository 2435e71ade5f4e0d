/*
 * Runs a three-rune memory ritual: whenever GameController.next is set, three random runes are
 * spawned, and the player must then type their matching letter keys (A, S, D, F, G, H, J) in
 * order. Keypresses build up in list, and every third press is checked against order through
 * convert. A correct answer raises the difficulty counter y, destroys the runes and can schedule a
 * memory popup. A wrong answer spawns the wrong marker. Start schedules the first memory popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

    Animator anim;
	public GameObject gO;
	Rigidbody2D rb;
	public char[] list;
	public int[] order;
    public GameObject wrong;
    public GameObject good;
    public GameObject rune1;
    public GameObject rune2;
    public GameObject rune3;
    public GameObject rune4;
    public GameObject rune5;
    public GameObject rune6;
    public GameObject rune7;
    public GameObject mem1;
    public GameObject mem2;
    public GameObject mem3;
    public GameObject mem4;
    public GameObject mem5;
    public GameObject mem6;
    public GameObject mem7;
    bool firstTime = true;
    public static UnityEngine.Object r1;
    public static UnityEngine.Object r2;
    public static UnityEngine.Object r3;
    int nr;
    public static int x = 2;
    public static int y;
    public bool correct;

    // Use this for initialization
    void Start () {
        anim = gO.GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        list = new char[10];
        order = new int[10];
        Invoke("memo1", 4);
    }
	
	// Update is called once per frame
	void Update () {
		if(GameController.next!= 0){
			createRitual ();
			GameController.next = 0;
		}
		if (Input.GetKeyDown (KeyCode.A)) {
			list [nr] = 'a';
			nr++;
		}
		if(Input.GetKeyDown(KeyCode.S)){
			list [nr] = 's';
			nr++;
		}if(Input.GetKeyDown(KeyCode.D)){
			list [nr] = 'd';
			nr++;
		}if(Input.GetKeyDown(KeyCode.F)){
			list [nr] = 'f';
			nr++;
		}
		if(Input.GetKeyDown(KeyCode.G)){
			list [nr] = 'g';
			nr++;
		}if(Input.GetKeyDown(KeyCode.H)){
			list [nr] = 'h';
			nr++;
		}if(Input.GetKeyDown(KeyCode.J)){
			list [nr] = 'j';
			nr++;
		}
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
		
        if(nr >= 3) {
			nr = 0;
			// Rune i is answered by the i-th key in the A..J row. Once the runes are destroyed,
			// Unity's overloaded null check makes r1 compare as null, so further input is ignored
			// until the next ritual.
			if (r1 != null && list [0] == convert (order [0]) && list [1] == convert (order [1]) && list [2] == convert (order [2])) {
                // This caps y at 12, where 2 + 12/2 = 8, so runes never go past number 7.
                if (x + y/2 < 8)
                {
                    y++;
                }
                correct = true;
                Instantiate (good, new Vector3 (0, 3, 0), rb.transform.rotation);
                Destroy(r1);
                Destroy(r2);
                Destroy(r3);
                if (y == 2)
                {
                    Invoke("memo2", 3);
                }
                if (y == 4)
                {
                    Invoke("memo3", 3);
                }
                if (y == 6)
                {
                    Invoke("memo4", 3);
                }
                if (y == 8)
                {
                    Invoke("memo5", 3);
                }
                if (y == 10)
                {
                    Invoke("memo6", 3);
                }
                // At the cap, y stays at 12 on every later correct answer, so firstTime keeps
                // memo7 from being scheduled again.
                if (y == 12 && firstTime )
                {
                    Invoke("memo7", 3);
                    firstTime = false;
                }
            }
            else if (r1 != null){
                denied();
            }
		}

    }
    /// <summary>
    /// Plays the jump animation, pushes the body upward and clears the correct flag.
    /// </summary>
    public void jump() {
        anim.SetTrigger("Jump");
        rb.AddForce(new Vector2(0f, 600f));
        correct = false;
    }

    void denied(){
        Instantiate (wrong, new Vector3 (0, 3, 0), rb.transform.rotation);
    }
	 
	void createRitual(){
		// Random.Range's upper bound is exclusive. With x=2 and y=0 that gives Range(1,2), so only
		// rune 1 can appear. At y=2 it gives Range(1,3), so runes 1 or 2.
		order [0] = UnityEngine.Random.Range (1, x+y/2);
		order [1] = UnityEngine.Random.Range (1, x+y/2);
		order [2] = UnityEngine.Random.Range (1, x+y/2);
		r1=Instantiate (rune(order[0]), new Vector3 (-1.5f, 3, 0), rb.transform.rotation);
		r2=Instantiate (rune(order[1]), new Vector3 (0, 3, 0), rb.transform.rotation);
		r3=Instantiate (rune(order[2]), new Vector3 (1.5f, 3, 0), rb.transform.rotation);
		// Drops any keys typed before this ritual appeared.
		nr = 0;
	}

	GameObject rune(int letter){
		if (letter == 1)
			return rune1;
		if (letter == 2)
			return rune2;
		if (letter == 3)
			return rune3;
		if (letter == 4)
			return rune4;
		if (letter == 5)
			return rune5;
		if (letter == 6)
			return rune6;
		if (letter == 7)
			return rune7;
		// Values outside 1..7 fall back to rune1.
		return rune1;
	}

	char convert(int letter){
		if (letter == 1)
			return 'a';
		if (letter == 2)
			return 's';
		if (letter == 3)
			return 'd';
		if (letter == 4)
			return 'f';
		if (letter == 5)
			return 'g';
		if (letter == 6)
			return 'h';
		if (letter == 7)
			return 'j';
		// No key produces 'q', so an unmapped value can never be matched.
		return 'q';
	}

    /// <summary>
    /// Each memory popup is spawned at the same spot as the result markers.
    /// </summary>
    void memoryShow(GameObject name)
    {
        Instantiate(name, new Vector3(0, 3, 0), rb.transform.rotation);
    }

    void memo1()
    {
        memoryShow(mem1);
    }
    void memo2()
    {
        memoryShow(mem2);
    }
    void memo3()
    {
        memoryShow(mem3);
    }
    void memo4()
    {
        memoryShow(mem4);
    }
    void memo5()
    {
        memoryShow(mem5);
    }
    void memo6()
    {
        memoryShow(mem6);
    }
    void memo7()
    {
        memoryShow(mem7);
    }
}
