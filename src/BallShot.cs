using UnityEngine;

/// <summary>
/// The core game's ball (the "Ball" prefab): aiming, shooting, its life and shadow (BallAim), as
/// BallShotChallenge, reporting to ScoreScript. Each new ball becomes ScoreScript's lastball and
/// leaves the power-ups of the last ball behind; in the help scene it also drives CoreHelp.
/// </summary>
public class BallShot : BallAim
{
	public bool shot;

	ScoreScript scoreScript;

	GameScript gameScript;

	// The pointer position of the tutorial's demonstration drag, measured by GetForce1 from
	// (0.3, -0.5): a pull down and to the right, so the path rises to the left.
	private Vector3 helpMouse = new Vector3(100f, -200f, 0f);

	protected override bool HasShot { get { return shot; } set { shot = value; } }

	void Awake()
	{
		// Everything here runs at Instantiate, because CoreHelp calls stopShowHelp and startShowHelp
		// right after it and the power-ups may read this ball before its Start.
		scoreScript = GameObject.Find("Score").GetComponent<ScoreScript>();
		mahdodeTouch =  scoreScript.mahdodeTouch;
		gameScript =  GameObject.Find("GameScript").GetComponent<GameScript>();

		TakeShadowAndDots();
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

	protected override void ReportShot()
	{
		scoreScript.Shot();
	}

	/// <summary>
	/// Removes the ball and its shadow and reports it: in the help scene to CoreHelp while it
	/// waits for the shooting step's basket, otherwise to ScoreScript.
	/// </summary>
	protected override void DestroyBall()
	{
		base.DestroyBall();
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

	Vector2 GetForce1(Vector3 mouse)
	{
		return (new Vector2(0.3f, -0.5f) - new Vector2(mouse.x, mouse.y)) * power;
	}
}
