/*
 * Seven seconds after start, walks appwall's entries and grants coins once for each promoted app
 * that appears installed. A package key of 0 marks an entry as eligible, and a name key of 2 marks
 * it as already rewarded. It reads appwall's arrays as they stand at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CheckInstallApp : MonoBehaviour {
	public Appwall appwall;
	public GameObject paneltabrik;
	public Text txttozih;
	public MainController mc;
	public AudioSource audioSource;
	public AudioClip[] audioClipCoin;


	void Awake(){
		}
	void Start () {
		StartCoroutine(waitandwork());
	}

	/// <summary>
	/// The text is pre-filled from entry 0 before the loop.
	/// </summary>
	IEnumerator waitandwork(){
		yield return new WaitForSeconds (7f);
		txttozih.text = Fa.faConvert ("سکه جایزه شما") + appwall.lcoin [0].ToString () + Fa.faConvert ("تبریک!") + "\n" +Fa.faConvert (appwall.lname [0].ToString()) + Fa.faConvert ("برای نصب ");
		for (int i = 0; i < appwall.jsoncount; i++) {
			// The default of 1 sends packages never written by loadappwall to the else branch,
			// which marks them as rewarded.
			if (PlayerPrefs.GetInt (appwall.lurlapp [i], 1) == 0) {
				if (PlayerPrefs.GetInt (appwall.lname [i], 0) != 2) {
					if (appwall.isinstall [i]) {
						PlayerPrefs.SetInt (appwall.lname [i], 1);
					} else {
						PlayerPrefs.SetInt (appwall.lname [i], 0);
					}
					// The name key goes from 1 straight to 2, so each app pays once. Example: coin
					// 50 and lcoin "30" give 80.
					if (PlayerPrefs.GetInt (appwall.lname [i], 0) == 1) {
						PlayerPrefs.SetInt (appwall.lname [i], 2);					
						PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) + int.Parse (appwall.lcoin [i]));
						// Index 0 to 3, so audioClipCoin needs four clips.
						int randomCoinAudio = Random.Range (0, 10000000) % 4;
						audioSource.clip = audioClipCoin [randomCoinAudio];
						audioSource.Play ();
						txttozih.text = Fa.faConvert ("سکه جایزه شما") + appwall.lcoin [i] + Fa.faConvert ("تبریک!") + "\n" + Fa.faConvert (appwall.lname [i]) + Fa.faConvert ("برای نصب ");
						paneltabrik.SetActive (true);
						InstallApp (int.Parse(appwall.lid [i]));
						// Spaces rewards five seconds apart so each panel shows separately.
						yield return new WaitForSeconds (5f);
					}
				}
			} else {
				PlayerPrefs.SetInt (appwall.lname [i], 2);
			}
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Refreshes the main coin label from PlayerPrefs and closes the reward panel.
	/// </summary>
	public void btnhale(){	
		mc.txtcoin.text=PlayerPrefs.GetInt ("coin", 0).ToString ();
		paneltabrik.SetActive (false);
	}

	/// <summary>
	/// Posts the app id and only prints the outcome.
	/// </summary>
	IEnumerator setInstallApp(int id){
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("id", id);
		WWW _www = new WWW ("http://203.0.113.10/moshtary/BasketballGarbelix/Appwall/set_AppwallInstall.php", wwwForm);
		yield return _www;
		if (_www.error == null) {
			print ("OK");
		} else {
			print ("ERROR");
		}
	}

	public void InstallApp(int id){
		StartCoroutine (setInstallApp (id));
	}

}
