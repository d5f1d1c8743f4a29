using UnityEngine;

/// <summary>
/// The online game's ball (the "BallOnline" prefab): aiming, shooting, its life and shadow
/// (BallAim), as BallShot, reporting its shot to ScoreScriptOnline, whose own cooldown brings the
/// next ball. Either way the ball's end only removes it and its shadow.
/// </summary>
public class BallShotOnline : BallAim
{
	public bool isShoot;

	ScoreScriptOnline scoreScriptOnline;

	protected override bool HasShot { get { return isShoot; } set { isShoot = value; } }

	void Awake()
	{
		scoreScriptOnline = GameObject.Find("Score").GetComponent<ScoreScriptOnline>();
		mahdodeTouch = scoreScriptOnline.mahdodeTouch;
	}
	protected override void Start () {
		TakeShadowAndDots();
		base.Start();
	}

	protected override void ReportShot()
	{
		scoreScriptOnline.Shot();
	}
}
