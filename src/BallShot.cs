using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

/// <summary>
/// The core game's ball (the "Ball" prefab): aiming, shooting, its life and shadow, as
/// BallShotChallenge, reporting to ScoreScript. Each new ball becomes ScoreScript's lastball and
/// leaves the power-ups of the last ball behind; in the help scene it also drives CoreHelp.
/// </summary>
public class BallShot : MonoBehaviour
{
	private float power;
	public int dots = 25;
	public float life2 ;
	public float lifeHitGround;

	private bool shotPlaySound = true;
	public bool shot;
	private bool aiming;
	private bool hit_ground  = false;
	public GameObject shadow ;


	private GameObject Dots; // because there are all the dots inside one Empty gameobject

	public Rigidbody2D rigid;

	private List<GameObject> ind;

	private Vector3 startPos;

	ScoreScript scoreScript;

	private GameObject groundAudioGameObject;
	private GameObject ballShotAudioGameObject;

	private AudioSource audioSourceGround;
	private AudioSource audioSourceBallShot;
	public AudioClip[] audioClipGround;
	public AudioClip audioClipBallShot;
	private int groundPlaySound = 0;



	GameObject mahdodeTouch;
	GameScript gameScript;

	private float t;//the time along the path for each dot

	// The pointer position of the tutorial's demonstration drag, measured by GetForce1 from
	// (0.3, -0.5): a pull down and to the right, so the path rises to the left.
	private Vector3 helpMouse = new Vector3(100f, -200f, 0f);

	void Awake()
	{
		// Everything here runs at Instantiate, because CoreHelp calls stopShowHelp and startShowHelp
		// right after it and the power-ups may read this ball before its Start.
		scoreScript = GameObject.Find("Score").GetComponent<ScoreScript>();
		mahdodeTouch =  scoreScript.mahdodeTouch;
		gameScript =  GameObject.Find("GameScript").GetComponent<GameScript>();

		//the power with which the ball will fly
		power = 3.5f;

		// Works on an instance, so later Destroy(shadow) leaves the prefab untouched.
		shadow = Instantiate(shadow) as GameObject;

		Dots = GameObject.Find("Dots"); // finds the Empty gameobject with all the dots in it

		// This puts all the gameobjects from dots into the List<GameObject> so that you can access them.
		ind = Dots.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);

		// Here we deactivate the dots renderer. 
		for (int a = 0; a < dots; a++)
		{
			ind[a].GetComponent<Renderer>().enabled = false;
		}
		// Each round shows fewer dots, by dotsub of the round; the full-dots power-up sets 25 again.
		dots -= gameScript.dotsub[gameScript.round - 1];

		// The new ball leaves the power-ups of the last ball behind, so each can be used once for
		// each ball.
		scoreScript.lastball = gameObject;
		gameScript.useFullDotBool = false;
		gameScript.useDecBool = false;
		gameScript.useDblBool = false;
		gameScript.useIncBool = false;
		scoreScript.dscore = false;
		gameScript.rayOfFull.gameObject.SetActive(false);
		gameScript.rayOfDecrese.gameObject.SetActive(false);
		gameScript.rayOfDouble.gameObject.SetActive(false);
		gameScript.rayOfInc.gameObject.SetActive(false);
	}
	void Start () {
		GameObject.Find("TorGol").GetComponent<Animator>().Play("IdleToranim");

		// Kept kinematic while aiming so gravity does not move it.
		rigid.isKinematic = true;

		groundAudioGameObject = GameObject.Find("GroundAudio");
		audioSourceGround = groundAudioGameObject.GetComponent<AudioSource>();
		ballShotAudioGameObject = GameObject.Find("BallShotAudio");
		audioSourceBallShot = ballShotAudioGameObject.GetComponent<AudioSource>();
	}

	void Update ()
	{
		shadow.transform.position = new Vector3(gameObject.transform.position.x, -3.7f , gameObject.transform.position.z);

		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition ); // Creates a ray from the pointer position
		RaycastHit2D hit = Physics2D.Raycast( ray.origin, ray.direction, 100f); // casts from the ray origin along its direction up to a distance of 100
		// if the ray hit something 

		if (hit.collider != null)
		{
			if(hit.collider.tag == "Mahdode")
			{
				mahdodeTouch.gameObject.SetActive(true);
				aiming=false;
				HidePath();
			}
			if(hit.collider.tag == "InMahdode")
			{
				mahdodeTouch.gameObject.SetActive(false);
				
				Aim();
			}
		}

		if(shot)
		{
			if(life2 <= 0)
			{
				DestroyBall();
				return;
			}
			else if(life2 > 0)
			{
				// One fixed rate: a life2 of 1 lasts 2 seconds.
				life2 -= Time.deltaTime * 0.5f;
				Color c = GetComponent<Renderer>().material.GetColor("_Color");
				// Alpha stays at about 0.1 or more until the object is destroyed.
				GetComponent<Renderer>().material.SetColor("_Color", new Color(c.r, c.g, c.b, life2+0.1f ));
				shadow.GetComponent<Renderer>().material.SetColor("_Color", new Color(c.r, c.g, c.b, life2 +0.1f));
			}
		}
		if(hit_ground)
		{
			if(lifeHitGround <= 0)
			{
				DestroyBall();
				return;
			}
			else if(lifeHitGround > 0)
			{
				
				lifeHitGround -= Time.deltaTime;
				
			}
		}
	}

	/// <summary>
	/// Removes the ball and its shadow and reports it: in the help scene to CoreHelp while it
	/// waits for the shooting step's basket, otherwise to ScoreScript.
	/// </summary>
	void DestroyBall()
	{
		Destroy(gameObject);
		Destroy(shadow);
		if (PlayerPrefs.GetInt("inHelpScene", 0) == 1)
		{
			// A miss makes a new ball and shows the help again; a basket moves the tutorial on to
			// step 3, its power-up steps, on a new ball that step hides.
			if (gameScript.core.step == 1)
			{
				if (scoreScript.isBallGoal)
				{
					gameScript.core.step++;
				}
				gameScript.core.countOfInstBall = 0;
				gameScript.core.InstantiateBall();
			}
		}
		else
		{
			// DestroyedBall reads isBallGoal before it is cleared below.
			scoreScript.DestroyedBall(gameObject);
			// No ball follows the round's tenth shot, so that ball is still lastball. With no balls
			// left DestroyedBall has ended the game instead.
			if (scoreScript.shoot == 10 && scoreScript.lastball == gameObject && PlayerPrefs.GetInt("balls", 0) > 0)
			{
				scoreScript.Finish10Shoot();
			}
		}
		scoreScript.isBallGoal = false;
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if(other.gameObject.tag == "Ground")
		{
			// At most two ground sounds per ball.
			if(groundPlaySound <=1)
			{
				groundPlaySound++;
				// Index 0 to 2, so audioClipGround needs at least three clips.
				int p = UnityEngine.Random.Range(0, 10000000) % 3;
				audioSourceGround.clip = audioClipGround[p];
				audioSourceGround.Play();
			}
			hit_ground = true;
		}
	}
	void Aim()
	{
		// Aim runs only while the pointer ray hits InMahdode, so the spin and the kick sound
		// depend on where the pointer is after the shot.
		if(shot)
		{
			rigid.MoveRotation(rigid.rotation + 300 * Time.deltaTime);
			if(shotPlaySound == true)
			{
				shotPlaySound = false;
				audioSourceBallShot.clip = audioClipBallShot;
				audioSourceBallShot.Play();
			}
		}
		else
		{
			if (Input.GetAxis ("Fire1") == 1)
			{
				if(!aiming)
				{
					aiming = true;
					startPos = Input.mousePosition; // the path is measured from this point 
				}
				else
				{
					if(inDeadZone(Input.mousePosition) == false && inReleaseZone(Input.mousePosition) == false)
					{
						CalculatePath();
						ShowPath();
					}
				}
			}
			else if(aiming && shot == false)
			{
				if(inDeadZone(Input.mousePosition) == true || inReleaseZone(Input.mousePosition) == true)
				{
					aiming=false;
					HidePath();

					int p = UnityEngine.Random.Range(0, 10000000) % 3; 
					audioSourceGround.clip = audioClipGround[p];
					audioSourceGround.Play();
				}

				else
				{
					rigid.isKinematic=false;
					rigid.AddForce(GetForce(Input.mousePosition)); // put the GetForce to the gameobject
					shot=true;
					aiming=false; 
					scoreScript.Shot();
					HidePath();
				}
			}
		}
	}

	/// <summary>
	/// The tutorial: shows the path of a demonstration shot, a fixed drag from (0.3, -0.5).
	/// </summary>
	public void startShowHelp()
	{
		Vector2 calvel = GetForce1(helpMouse) * Time.fixedDeltaTime / rigid.mass;
		for(int i = 0; i<dots; i++)
		{
			Vector3 pt = PathPoint(transform.position, calvel, i/27f);
			pt.z = 1;
			ind[i].transform.position = pt;
		}
		ShowPath();
	}

	public void stopShowHelp()
	{
		HidePath();
	}

	Vector2 GetForce(Vector3 mouse)
	{
		// Pulls like a slingshot: pressing at (300, 200) and releasing at (200, 150) gives (100,
		// 50) × 3.5 = (350, 175).
		return (new Vector2(startPos.x, startPos.y) - new Vector2(mouse.x, mouse.y)) * power;
	}
	Vector2 GetForce1(Vector3 mouse)
	{
		return (new Vector2(0.3f, -0.5f) - new Vector2(mouse.x, mouse.y)) * power;
	}
	
	bool inDeadZone(Vector2 mouse) // it is declared to make a deadzone for the trajectory of the ball
	{
		// Within 35 px on both axes counts as no drag, and releasing there cancels the shot.
		if(Mathf.Abs(startPos.x - mouse.x) <=35 && Mathf.Abs(startPos.y - mouse.y)<=35)
		{
			return true;
		}
		return false;
	}
	bool inReleaseZone(Vector2 mouse) // this for the release zone of the mouse for not shooting the ball
	{
		// Releasing within 70 px of the left screen edge cancels the shot.
		if(mouse.x <= 70)
		{
			return true;
		}
		return false;
	}
	void CalculatePath()
	{
		// Matches one physics step of AddForce: velocity = force × step / mass.
		Vector2 calvel = GetForce(Input.mousePosition) * Time.fixedDeltaTime / rigid.mass; // calvel = calculated velocity
		for(int i = 0; i<dots; i++)
		{
			// the shorter the drag, the shorter the time span covered by the dots
			Vector2 MSp = new Vector2(startPos.x, startPos.y) - new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if(MSp.x < 40 && MSp.y < 40 )
			{
				t = i/120f;
			} // first end of if
			else if(MSp.x < 55 && MSp.y < 48 )
			{
				t = i/105f;
			} // second end of if
			else if(MSp.x < 70 && MSp.y < 58 )
			{
				t = i/90f;
			} // third end of if
			else if(MSp.x < 85 && MSp.y < 68 )
			{
				t = i/75f;
			} // fourth end of if
			else if(MSp.x < 100 && MSp.y < 80 )
			{
				t = i/60f;
			}else if(MSp.x < 115 && MSp.y < 90 )
			{
				t = i/45f;
			}else if(MSp.x < 125 && MSp.y < 100 )
			{
				t = i/35f;
			}
			else
			{

				t = i/27f; // t represents the time
			}
			Vector3 pt = PathPoint(transform.position, calvel,  t); // pt represents the position

			pt.z = 1;
			ind[i].transform.position = pt;
		}
	}
	// this function is used for calculating the dots position and returns the position of the dots
	Vector2 PathPoint(Vector2 startP, Vector2 startV1, float t)
	{
		// Projectile formula p = p0 + v·t + ½·g·t², with gravity scaled by 3.15.
		return  startP + startV1 * t + 0.5f * Physics2D.gravity * 3.15f * t * t;
	}
	
	void HidePath()
	{
		for(int i = 0; i<dots; i++)
		{
			ind[i].GetComponent<Renderer>().enabled = false;
		}
	}
	
	void ShowPath()
	{
		for( int i = 0; i<dots; i++)
		{
			ind[i].GetComponent<Renderer>().enabled = true;
		}
	}
}
