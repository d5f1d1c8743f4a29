using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// The online game's ball (the "BallOnline" prefab): aiming, shooting, its life and shadow, as
/// BallShot, reporting its shot to ScoreScriptOnline, whose own cooldown brings the next ball.
/// </summary>
public class BallShotOnline : MonoBehaviour
{
	private float power;
	private int dots = 25;
	public float life2 ;
	public float lifeHitGround;

	private bool shotPlaySound = true;
	public bool isShoot;
	private bool aiming;
	private bool hit_ground  = false;
	public GameObject shadow ;

	private GameObject Dots; // because there are all the dots inside one Empty gameobject

	public Rigidbody2D rigid;

	private List<GameObject> ind;

	private Vector3 startPos;

	ScoreScriptOnline scoreScriptOnline;

	private AudioSource audioSourceGround;
	private AudioSource audioSourceBallShot;
	public AudioClip[] audioClipGround;
	public AudioClip audioClipBallShot;
	private int groundPlaySound = 0;

	GameObject mahdodeTouch;

	private float t;//the time along the path for each dot
	void Awake()
	{
		scoreScriptOnline = GameObject.Find("Score").GetComponent<ScoreScriptOnline>();
		mahdodeTouch = scoreScriptOnline.mahdodeTouch;
	}
	void Start () {
		// Works on an instance, "Shadow(Clone)", so later Destroy(shadow) leaves the prefab untouched.
		shadow = Instantiate(shadow) as GameObject;
		GameObject.Find("TorGol").GetComponent<Animator>().Play("IdleToranim");

		//the power with which the ball will fly
		power = 3.5f;

		Dots = GameObject.Find("Dots"); // finds the Empty gameobject with all the dots in it
		// Kept kinematic while aiming so gravity does not move it.
		rigid.isKinematic = true;

		ind = Dots.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);

		for (int a = 0; a < dots; a++)
		{
			ind[a].GetComponent<Renderer>().enabled = false;
		}

		audioSourceGround = GameObject.Find("GroundAudio").GetComponent<AudioSource>();
		audioSourceBallShot = GameObject.Find("BallShotAudio").GetComponent<AudioSource>();
	}

	void Update ()
	{
		shadow.transform.position = new Vector3(gameObject.transform.position.x, -3.7f , gameObject.transform.position.z);

		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition ); // Creates a ray from the pointer position
		RaycastHit2D hit = Physics2D.Raycast( ray.origin, ray.direction, 100f);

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

		// Either way the ball only goes; ScoreScriptOnline brings the next one after the shot.
		if(isShoot)
		{
			if(life2 <= 0)
			{
				Destroy(gameObject);
				Destroy(shadow);
			}
			else
			{
				// One fixed rate, as the core game: a life2 of 1 lasts 2 seconds.
				life2 -= Time.deltaTime * 0.5f;
				Color c = GetComponent<Renderer>().material.GetColor("_Color");
				GetComponent<Renderer>().material.SetColor("_Color", new Color(c.r, c.g, c.b, life2+0.1f ));
				shadow.GetComponent<Renderer>().material.SetColor("_Color", new Color(c.r, c.g, c.b, life2 +0.1f));
			}
		}
		if(hit_ground)
		{
			if(lifeHitGround <= 0)
			{
				Destroy(gameObject);
				Destroy(shadow);
			}
			else
			{
				lifeHitGround -= Time.deltaTime;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if(other.gameObject.tag == "Ground")
		{
			// At most two ground sounds per ball; audioClipGround needs at least three clips.
			if(groundPlaySound <=1)
			{
				groundPlaySound++;
				int p = UnityEngine.Random.Range(0, 10000000) % 3;
				audioSourceGround.clip = audioClipGround[p];
				audioSourceGround.Play();
			}
			hit_ground = true;
		}
	}
	void Aim()
	{
		if(isShoot)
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
			else if(aiming && isShoot == false)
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
					isShoot=true;
					aiming=false; 
					scoreScriptOnline.Shot();
					HidePath();
				}
			}
		}
	}

	Vector2 GetForce(Vector3 mouse)
	{
		// Pulls like a slingshot, from the press point to the pointer, times power.
		return (new Vector2(startPos.x, startPos.y) - new Vector2(mouse.x, mouse.y)) * power;
	}
	
	bool inDeadZone(Vector2 mouse) // within 35 px on both axes counts as no drag
	{
		if(Mathf.Abs(startPos.x - mouse.x) <=35 && Mathf.Abs(startPos.y - mouse.y)<=35)
		{
			return true;
		}
		return false;
	}
	bool inReleaseZone(Vector2 mouse) // releasing within 70 px of the left screen edge cancels the shot
	{
		if(mouse.x <= 70)
		{
			return true;
		}
		return false;
	}
	void CalculatePath()
	{
		Vector2 calvel = GetForce(Input.mousePosition) * Time.fixedDeltaTime / rigid.mass; // calvel = calculated velocity
		for(int i = 0; i<dots; i++)
		{
			// the shorter the drag, the shorter the time span covered by the dots
			Vector2 MSp = new Vector2(startPos.x, startPos.y) - new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if(MSp.x < 40 && MSp.y < 40 )
			{
				t = i/120f;
			}
			else if(MSp.x < 55 && MSp.y < 48 )
			{
				t = i/105f;
			}
			else if(MSp.x < 70 && MSp.y < 58 )
			{
				t = i/90f;
			}
			else if(MSp.x < 85 && MSp.y < 68 )
			{
				t = i/75f;
			}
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
				t = i/27f;
			}
			Vector3 pt = PathPoint(transform.position, calvel,  t);

			pt.z = 1;
			ind[i].transform.position = pt;
		}
	}
	// Projectile formula p = p0 + v·t + ½·g·t², with gravity scaled by 3.15.
	Vector2 PathPoint(Vector2 startP, Vector2 startV1, float t)
	{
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
