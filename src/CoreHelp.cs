/*
 * Runs a tutorial as numbered steps in step, each showing one step panel plus hand and animation
 * hints. nextStepFunc advances step and calls deActiveBtn, which starts nextBtnIE; that coroutine
 * reads step after half a second and swaps the panels for that case. Cases 0 and 7 raise step
 * themselves, the others rely on nextStepFunc, and no case handles 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoreHelp : MonoBehaviour {

	public BallShot ballshot;
	public ScoreScript scoreScript;

	public GameObject HelpPanel;
	public GameObject step1;
	public GameObject step2;
	public GameObject step3;
	public GameObject step4;
	public GameObject step5;
	public GameObject step6;
	public GameObject step7;
	public GameObject nextBtn;
	public GameObject handReduse;
	public GameObject handDouble;
	public GameObject handFull;
	public GameObject handHelp;
	public GameObject btnReduse;
	public GameObject btnDouble;
	public GameObject btnFull;
	public GameObject animReduse;
	public GameObject animDouble;
	public GameObject animFull;
	public GameObject txtHelp;
	public GameObject startBtn;
	public Text txtChose;
	public GameObject basketball;
	public GameObject BALLS;
	public int step;
	public int countOfInstBall;

	/// <summary>
	/// Lets useDecrease shift the ball only once per component lifetime.
	/// </summary>
	private bool isUse = true;
	void Awake()
	{
		InstantiateBall ();
		StartCoroutine (showHelp ());

	}
	/// <summary>
	/// countOfInstBall rises on every call, so only the first call can spawn, and only if step is
	/// already at least 1. With step 1, the spawn is followed by nextStepFunc replaying the ball
	/// hint.
	/// </summary>
	public void InstantiateBall(){
		countOfInstBall++;
		if (countOfInstBall <= 1 && step >= 1) {
			BALLS = (GameObject)Instantiate (basketball, new Vector3 (0.3f, -0.51f, 97f), Quaternion.identity);
			ballshot = BALLS.GetComponent<BallShot> ();
			nextStepFunc ();
		}
	}
	/// <summary>
	/// At step 1, replays the help animation without advancing. Otherwise it raises step, e.g. from
	/// 3 to 4, and starts case 4 through deActiveBtn.
	/// </summary>
	public void nextStepFunc(){
		if (step == 1) {
			handHelp.gameObject.SetActive (true);
			txtHelp.gameObject.SetActive (true);
			ballshot.stopShowHelp ();
			ballshot.startShowHelp ();
		}
		else {
			step++;
			if (step > 1) {
				deActiveBtn ();
			}
		}
	}
	public void InstantiateBall1(){
		BALLS = (GameObject)Instantiate (basketball, new Vector3 (0.3f, -0.51f, 97f), Quaternion.identity);
	}
	/// <summary>
	/// Clears the inHelpScene flag that MainSecneHelp.enterToHelpSecne sets to 1.
	/// </summary>
	public void startGameinEndOfGame(){
		PlayerPrefs.SetInt("inHelpScene" , 0);
	}

	/// <summary>
	/// The next button appears only after three seconds.
	/// </summary>
	IEnumerator showHelp(){
		HelpPanel.gameObject.SetActive (true);
		yield return new WaitForSeconds (3f);
		nextBtn.gameObject.SetActive (true);

	}
		
	/// <summary>
	/// step is read after the delay, so a change within that half second alters which case runs.
	/// </summary>
	IEnumerator nextBtnIE(){	
		yield return new WaitForSeconds (.5f);
		switch (step) {
		case 0:
			step1.gameObject.SetActive (false);
			step2.gameObject.SetActive (true);
			handHelp.gameObject.SetActive (false);
				txtHelp.gameObject.SetActive (false);
				yield return new WaitForSeconds (3f);
			nextBtn.gameObject.SetActive (true);
			step += 1;
			break;
		case 1:
			// Needs a live object named exactly "Ball(Clone)", which deActiveBtn spawns at step 1.
			ballshot = GameObject.Find ("Ball(Clone)").GetComponent<BallShot> ();
			step2.gameObject.SetActive (false);
			step3.gameObject.SetActive (true);
			handHelp.gameObject.SetActive (true);
			txtHelp.gameObject.SetActive (true);
			ballshot.startShowHelp ();
			break;
		case 3:
			step3.gameObject.SetActive (false);
			step4.gameObject.SetActive (true);
			handHelp.gameObject.SetActive (false);
			txtHelp.gameObject.SetActive (false);
			btnFull.gameObject.SetActive (true);
			animFull.gameObject.SetActive (true);
			handFull.gameObject.SetActive (true);
			txtChose.gameObject.SetActive (true);
			BALLS.gameObject.SetActive (false);
			break;
		case 4:
			step5.gameObject.SetActive (true);
			step4.gameObject.SetActive (false);
			btnFull.gameObject.SetActive (false);
			animFull.gameObject.SetActive (false);
			handFull.gameObject.SetActive (false);
			animDouble.gameObject.SetActive (true);
			btnDouble.gameObject.SetActive (true);
			handDouble.gameObject.SetActive (true);
			BALLS.gameObject.SetActive (false);
			break;
		case 5:
			step5.gameObject.SetActive (false);
			step6.gameObject.SetActive (true);
			btnDouble.gameObject.SetActive (false);
			animDouble.gameObject.SetActive (false);
			handDouble.gameObject.SetActive (false);
			animReduse.gameObject.SetActive (true);
			btnReduse.gameObject.SetActive (true);
			handReduse.gameObject.SetActive (true);
			BALLS.gameObject.SetActive (false);
			break;
		case 6:
			BALLS.gameObject.SetActive (false);
			step7.gameObject.SetActive (true);
			step6.gameObject.SetActive (false);
			btnReduse.gameObject.SetActive (false);
			animReduse.gameObject.SetActive (false);
			handReduse.gameObject.SetActive (false);
			txtChose.gameObject.SetActive (false);
			yield return new WaitForSeconds (3f);
			startBtn.gameObject.SetActive(true);
			break;
		case 7:
			step7.gameObject.SetActive (false);
			HelpPanel.gameObject.SetActive (false);
			step+=1;
			break;
		}

	}
	/// <summary>
	/// The step check runs at once, before nextBtnIE's delay, so the ball case 1 looks up already
	/// exists.
	/// </summary>
	public void deActiveBtn(){
		StartCoroutine (nextBtnIE ());
		nextBtn.gameObject.SetActive (false);
		if (step == 1) {
			InstantiateBall1 ();
		}
	}
	public void activeBall(){
		BALLS.gameObject.SetActive (true);
	}
	/// <summary>
	/// Moves the ball four units left on x, e.g. from 0.3 to -3.7.
	/// </summary>
	public void useDecrease(){
			if (isUse) {
				isUse = false;
				float x = BALLS.transform.position.x;
				x = x - 4;
				BALLS.transform.position = new Vector3 (x, BALLS.transform.position.y, BALLS.transform.position.z);
			}

	}
}
