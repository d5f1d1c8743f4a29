/*
 * Shows the help panel until enterToHelpSecne has run once, which sets isHelpSceneShow and also
 * sets inHelpScene to 1.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainSecneHelp : MonoBehaviour {

	public GameObject HelpPanel;
	int step;

	void Awake() {
		if (PlayerPrefs.GetInt ("isHelpSceneShow", 0) == 0) {
			HelpPanel.gameObject.SetActive (true);
		} else {
			HelpPanel.gameObject.SetActive (false);
		}
	}

	public void enterToHelpSecne(){
		PlayerPrefs.SetInt("inHelpScene" , 1);
		PlayerPrefs.SetInt ("isHelpSceneShow", 1);
	}

}
