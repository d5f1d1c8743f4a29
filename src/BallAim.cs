using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// What the core game's and the online game's balls (BallShot, BallShotOnline) share: aiming by a
/// slingshot drag with the path dots, the shot, the ball's life and shadow, and its sounds. Each
/// ball says where its shot is reported and what the end of its life does.
/// </summary>
public abstract class BallAim : MonoBehaviour
{
	protected float power;
	public int dots = 25;
	public float life2 ;
	public float lifeHitGround;

	private bool shotPlaySound = true;
	private bool aiming;
	private bool hit_ground  = false;
	public GameObject shadow ;


	private GameObject Dots; // because there are all the dots inside one Empty gameobject

	public Rigidbody2D rigid;

	protected List<GameObject> ind;

	private Vector3 startPos;

	private AudioSource audioSourceGround;
	private AudioSource audioSourceBallShot;
	public AudioClip[] audioClipGround;
	public AudioClip audioClipBallShot;
	private int groundPlaySound = 0;

	protected GameObject mahdodeTouch;

	private float t;//the time along the path for each dot

	/// <summary>
	/// Whether the ball has been shot: BallShot.shot, BallShotOnline.isShoot.
	/// </summary>
	protected abstract bool HasShot { get; set; }

	/// <summary>
	/// Tells the game's score script of the shot.
	/// </summary>
	protected abstract void ReportShot();

	/// <summary>
	/// The end of the ball's life: removes the ball and its shadow.
	/// </summary>
	protected virtual void DestroyBall()
	{
		Destroy(gameObject);
		Destroy(shadow);
	}

	/// <summary>
	/// Makes the ball's own shadow and takes the path dots, all hidden: BallShot does it at Awake,
	/// BallShotOnline at Start.
	/// </summary>
	protected void TakeShadowAndDots()
	{
		//the power with which the ball will fly
		power = 3.5f;

		// Works on an instance, "Shadow(Clone)", so later Destroy(shadow) leaves the prefab untouched.
		shadow = Instantiate(shadow) as GameObject;

		Dots = GameObject.Find("Dots"); // finds the Empty gameobject with all the dots in it

		// This puts all the gameobjects from dots into the List<GameObject> so that you can access them.
		ind = Dots.transform.Cast<Transform> ().ToList ().ConvertAll (t => t.gameObject);

		// Here we deactivate the dots renderer. 
		for (int a = 0; a < dots; a++)
		{
			ind[a].GetComponent<Renderer>().enabled = false;
		}
	}

	protected virtual void Start () {
		GameObject.Find("TorGol").GetComponent<Animator>().Play("IdleToranim");

		// Kept kinematic while aiming so gravity does not move it.
		rigid.isKinematic = true;

		audioSourceGround = GameObject.Find("GroundAudio").GetComponent<AudioSource>();
		audioSourceBallShot = GameObject.Find("BallShotAudio").GetComponent<AudioSource>();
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

		if(HasShot)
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
			}
			else if(lifeHitGround > 0)
			{
				
				lifeHitGround -= Time.deltaTime;
				
			}
		}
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
		if(HasShot)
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
			else if(aiming && HasShot == false)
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
					HasShot=true;
					aiming=false; 
					ReportShot();
					HidePath();
				}
			}
		}
	}

	Vector2 GetForce(Vector3 mouse)
	{
		// Pulls like a slingshot: pressing at (300, 200) and releasing at (200, 150) gives (100,
		// 50) × 3.5 = (350, 175).
		return (new Vector2(startPos.x, startPos.y) - new Vector2(mouse.x, mouse.y)) * power;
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
	protected Vector2 PathPoint(Vector2 startP, Vector2 startV1, float t)
	{
		// Projectile formula p = p0 + v·t + ½·g·t², with gravity scaled by 3.15.
		return  startP + startV1 * t + 0.5f * Physics2D.gravity * 3.15f * t * t;
	}
	
	protected void HidePath()
	{
		for(int i = 0; i<dots; i++)
		{
			ind[i].GetComponent<Renderer>().enabled = false;
		}
	}
	
	protected void ShowPath()
	{
		for( int i = 0; i<dots; i++)
		{
			ind[i].GetComponent<Renderer>().enabled = true;
		}
	}
}
