/*
 * Records in PlayerPrefs that the game was entered, then after half a second loads MainMenu in the
 * background and lets it activate once loading reaches 0.9.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	void Start ()
    {
        PlayerPrefs.SetInt("enterToGame", 1);
        StartCoroutine(goToMain());
	}

    IEnumerator goToMain()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainMenu");
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // While activation is held back, Unity stops progress at 0.9 and isDone stays false
            // until activation is allowed.
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }

    }

}
