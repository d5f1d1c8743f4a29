/*
 * Loads a cross-promotion ad at startup. LoadAd fetches JSON naming an image URL, a target package
 * and a status, and stores the status and an installed flag in PlayerPrefs. DownloadAd then
 * fetches the image into the ad sprite. The fields linkpic and linkapp carry data from LoadAd to
 * DownloadAd and to GoToBazar, which opens the package's page in an Android store app through a
 * JNI intent.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LocallAd : MonoBehaviour
{
	private string linkpic;
	private string linkapp;
    private string statusad;
	public Image imglocalad;
    public GameObject panelLocalAd;
	void Awake () {
		StartCoroutine(DownloadAd());	
	}
	


	IEnumerator LoadAd() {
		WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballKhiabani/get_localad.php");

		yield return _www;

		if (!_www.isDone) {
			yield return new WaitForSeconds (4f);
		}

		if (_www.error == null) {
			JsonData jsonInfo = JsonMapper.ToObject (_www.text);

			if (jsonInfo.Count > 0) {
				linkpic = jsonInfo [0] ["Picture"].ToString();
				linkapp = jsonInfo [0] ["PictureLink"].ToString();
                statusad = jsonInfo[0]["PictureStatus"].ToString();
                // int.Parse throws if PictureStatus is not an integer, which ends the coroutine
                // before the install check runs.
                PlayerPrefs.SetInt("localAdStaus", int.Parse(statusad));
            
            // This only ever sets the key to 1; when the app is absent, the key keeps whatever
            // value it had before.
            if (IsAppInstalled(linkapp))
            {
                PlayerPrefs.SetInt("localAdInstall", 1);

			}
		}
	}
	}



	IEnumerator DownloadAd() {
		// Waits for LoadAd to finish so that linkpic is filled before it is checked.
		yield return StartCoroutine(LoadAd());
		// Stays null when the request failed or the array was empty, so in those cases no image is
		// requested.
		if (string.IsNullOrEmpty(linkpic))
			yield break;

		WWW www = new WWW (linkpic);
		yield return www;
  
		if (www.error == null)
			imglocalad.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height),new Vector2(0.5f,0.5f), 100.0f);
	}
	
	public void closePanelOurOtherGame()
	{
		panelLocalAd.gameObject.SetActive (false);
	}

    public void GoToBazar()
    {
        openAPP(linkapp);

	}

    public void openAPP(string PackageName)
    {
       AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id="+PackageName));
                intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

        // The intent is started from Unity's current Android activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
	
    
	public bool IsAppInstalled(string bundleID)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
    	Debug.Log(" ********LaunchOtherApp ");
		AndroidJavaObject launchIntent = null;
		try
   	 	{
   			// Returns null when the package is not installed or has no launcher activity; an
   			// exception is only logged and is also treated as not installed.
   			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);
    	}
		catch (System.Exception e)
   	 	{
        		Debug.Log("exception"+e.Message);
    	}

		if(launchIntent == null)
			return false;
			return true;
	}

}
