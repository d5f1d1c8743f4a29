/*
 * Fetches a JSON list of promoted apps from a server, records which of them are already installed
 * on the Android device, downloads their icons and fills up to six UI slots with the ones that are
 * not installed. loadappwall parses the response into parallel arrays indexed by entry, and
 * jsoncount bounds every loop over them. DownloadIcon fills limgicon at those same indices, so it
 * needs loadappwall to have finished first; IsConnected awaits the two in that order. PlayerPrefs
 * keys named by package and by app name carry the install state that CheckInstallApp later reads
 * to grant coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;
using System.IO;

public class Appwall : MonoBehaviour {
	public Text txtNumApp;
	public GameObject panelappwall,panelParentAppwall,panelLoading,PanelTryConnect;
	public Image[] imgicon = new Image[6];
	public Image[] imgnew= new Image[6];
	public Image[] imgspecial = new Image[6];
	public Text[] txtname = new Text[6];
	public Text[] txtcoin = new Text[6];
	public Text txtFullGift;
	public Button[] btnapp = new Button[6];



	/// <summary>
	/// Package names by display slot rather than by entry, in the compacted order IsConnected
	/// builds; Openap reads it with a 0-based slot.
	/// </summary>
	private string[] urlapp = new string[6];



	/// <summary>
	/// Number of slots filled by the last fill; slots from j up to 5 are hidden.
	/// </summary>
	public int j;
	/// <summary>
	/// Entries parsed by the last successful load, capped by Mathf.Min at the array length of six.
	/// </summary>
	public int jsoncount;
	int numApp;
	public bool[] isinstall = new bool[6];
	private Sprite[] limgicon= new Sprite[6];
	public string[] lid = new string[6];
	public string[] lname = new string[6];
	public string[] lcoin = new string[6];
	string[] lnew = new string[6];
	public string[] lurlapp = new string[6];
	string[] lurlicon = new string[6];
	string[] lspecial = new string[6];
	private WWW _www2;

	/// <summary>
	/// Server ids by display slot, copied from lid; setClickApp reads it with a 1-based slot
	/// number.
	/// </summary>
	int[] idApp = new int[6];



	/// <summary>
	/// FirstTimeAppWall is 0 only before the first run, so only that run passes true and marks apps
	/// found installed as already rewarded.
	/// </summary>
	void Awake(){
		panelappwall.gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("FirstTimeAppWall",0) == 0) {
			PlayerPrefs.SetInt ("FirstTimeAppWall", 1);
			StartCoroutine (loadappwall (true));
		}else{
			StartCoroutine (loadappwall (false));
		}
		StartCoroutine ("DownloadIcon");
		panelappwall.gameObject.SetActive (false);
		// numApp is still 0 here because the request has not returned yet; loadappwall updates
		// txtNumApp itself once parsing finishes.
		txtNumApp.text = numApp.ToString ();
	}

	public void Start(){
		txtNumApp.text = numApp.ToString ();
	}

	/// <summary>
	/// Shows only the loading panel; IsConnected then swaps it for either the app list or the retry
	/// panel.
	/// </summary>
	public void OpenPanel(){
		panelappwall.gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("FirstTimeAppWall",0) == 0) {
			PlayerPrefs.SetInt ("FirstTimeAppWall", 1);
			StartCoroutine (loadappwall (true));
		}else{
			StartCoroutine (loadappwall (false));
		}
		StartCoroutine ("DownloadIcon");
		panelappwall.gameObject.SetActive (false);
		panelappwall.gameObject.SetActive (true);
		panelLoading.gameObject.SetActive (true);
		panelParentAppwall.gameObject.SetActive (false);
		PanelTryConnect.gameObject.SetActive (false);
		StartCoroutine (IsConnected ());
	}
		
	/// <summary>
	/// Reachability is judged only by whether any bytes came back. On success it reloads the list
	/// and icons in sequence, then compacts entries that are not installed into slots. Example:
	/// with four entries and isinstall {false,true,false,false}, slots 0, 1 and 2 take entries 0, 2
	/// and 3, j ends at 3 and buttons 3 to 5 are hidden.
	/// </summary>
	private IEnumerator  IsConnected(){
		WWW www = new WWW("https://www.google.com");
		yield return www;
		if (www.isDone && www.bytesDownloaded > 0) {
			yield return new WaitForSeconds (1f);
			// yield return waits for the load to finish, so DownloadIcon below sees the new
			// jsoncount and URLs.
			yield return StartCoroutine (loadappwall (false));
			yield return StartCoroutine ("DownloadIcon");
			j = 0;
			for (int i = 0; i < jsoncount; i++) {
				if (!isinstall [i]) {
					idApp [j] = int.Parse (lid [i]);
					txtname [j].text = Fa.faConvert (lname [i]);
					txtcoin [j].text = lcoin [i];
					urlapp [j] = lurlapp [i];
					imgicon [j].sprite = limgicon [i];
					if (lnew [i] == "1") {
						imgnew [j].gameObject.SetActive (true);
					} else {
						imgnew [j].gameObject.SetActive (false);
					}
					if (lspecial [i] == "1") {
						imgspecial [j].gameObject.SetActive (true);
					} else {
						imgspecial [j].gameObject.SetActive (false);
					}
					j = j + 1;
				}
			}
			for (int i = j; i < 6; i++) {
				btnapp [i].gameObject.SetActive (false);
			}
			// When every entry is installed, no slot is filled and txtFullGift is shown instead.
			if (j == 0) {
				txtFullGift.gameObject.SetActive (true);
			} else {
				txtFullGift.gameObject.SetActive (false);
			}
			panelParentAppwall.gameObject.SetActive (true);
			panelLoading.gameObject.SetActive (false);
		} else if (www.isDone && www.bytesDownloaded == 0) {
			yield return new WaitForSeconds (1.5f);
			panelLoading.gameObject.SetActive (false);
			PanelTryConnect.gameObject.SetActive (true);
		}
	}

	public void tryConnectFunc(){
		panelLoading.gameObject.SetActive (true);
		PanelTryConnect.gameObject.SetActive (false);
		StartCoroutine (IsConnected ());
	}
	/// <summary>
	/// Fills slots right away from whatever the arrays already hold, because the two coroutines
	/// started here are not awaited. Only names, coins, package names and new badges are set;
	/// icons, ids and special badges are left as they are.
	/// </summary>
	public void LoadAppWall(){
		StartCoroutine (loadappwall (false));
		StartCoroutine ("DownloadIcon");
		j = 0;
		for (int i = 0; i < jsoncount; i++) {
			if (!isinstall [i]) {
				txtname [j].text = Fa.faConvert (lname [i]);
				txtcoin [j].text =lcoin [i];
				urlapp [j] = lurlapp [i];
				if (lnew [i] == "1") {
					imgnew [j].gameObject.SetActive (true);
				} else {
					imgnew [j].gameObject.SetActive (false);
				}
				j = j + 1;
			}
		}
	}

	/// <summary>
	/// On a request error, the arrays, jsoncount and numApp keep their previous values. For an
	/// installed app, First writes package key 1 and name key 2; later loads write package key 0.
	/// An app that is not installed gets package key 0 and counts toward numApp.
	/// </summary>
	private IEnumerator loadappwall(bool First){
		_www2 = new WWW("http://203.0.113.10/moshtary/BasketballGarbelix/Appwall/get_appwall.php");
		yield return _www2;
		if (_www2.error == null) {
			JsonData jsonvale = JsonMapper.ToObject (_www2.text);
			// Example: a 9-entry response gives Mathf.Min(9, 6, ...) = 6, so only the first six
			// entries are read.
			jsoncount = Mathf.Min (jsonvale.Count, lurlicon.Length, lid.Length, lname.Length, lcoin.Length, lurlapp.Length, isinstall.Length);
			// An empty list leaves numApp and the label unchanged.
			if (jsoncount > 0) {
				numApp = 0;
				for (int i = 0; i < jsoncount; i++) {
					lid [i] = jsonvale [i] ["Id"].ToString();
					lname [i] = jsonvale [i] ["Name"].ToString();
					lcoin [i] = jsonvale [i] ["Coin"].ToString();
					lurlapp [i] = jsonvale [i] ["UrlApp"].ToString();
					lurlicon [i] = jsonvale [i] ["UrlIcon"].ToString();
					lnew [i] = jsonvale [i] ["LabelNew"].ToString();
					lspecial [i] = jsonvale [i] ["Special"].ToString();
					if (IsAppInstalled (lurlapp [i])) {
						isinstall [i] = true;
						if (First) {
							PlayerPrefs.SetInt (lurlapp [i], 1);
							PlayerPrefs.SetInt (lname [i], 2);
						} else {
							PlayerPrefs.SetInt (lurlapp [i], 0);
						}
					} else {
						numApp++;
						PlayerPrefs.SetInt (lurlapp [i], 0);
						txtNumApp.text = numApp.ToString ();
						isinstall [i] = false;
					}

				}
			}
		}
	}

	/// <summary>
	/// Requests icons one at a time in entry order. Each texture becomes a sprite with a centred
	/// pivot at 100 pixels per unit, stored at the entry's own index and not at its slot.
	/// </summary>
	private IEnumerator DownloadIcon() {
		for (int i = 0; i < jsoncount; i++) {
			WWW _www = new WWW (lurlicon [i]);

			yield return _www;

			limgicon [i] = Sprite.Create (_www.texture, new Rect (0, 0, _www.texture.width, _www.texture.height), new Vector2 (.5f, .5f), 100.0f);

		}
	}

	//check is app installed
	public bool IsAppInstalled(string bundleID){
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject> ("getPackageManager");

		UnityEngine.Debug.Log(" ********LaunchOtherApp ");
		AndroidJavaObject launchIntent = null;

		try{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID); 
		}catch(System.Exception e){
			UnityEngine.Debug.Log("exception"+e.Message);
		}

		if(launchIntent == null)
			return false;
		else
			return true;
	}

	/// <summary>
	/// i is a 0-based display slot, not an entry index.
	/// </summary>
	public void Openap(int i){
		openAPP (urlapp [i]);
	}



	/// <summary>
	/// Builds an ACTION_VIEW intent for a store details URI for the package, restricts it to a
	/// single store package and starts it from the current Unity activity.
	/// </summary>
	public void openAPP(string PackageName){

		AndroidJavaClass intentClass  = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		AndroidJavaClass uriClass  = new AndroidJavaClass("android.net.Uri");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
		intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse","bazaar://details?id="+PackageName));
		intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");


		currentActivity.Call("startActivity",intentObject);
	}

	/// <summary>
	/// id is 1-based: id 1 posts idApp[0]. The result is only printed.
	/// </summary>
	IEnumerator setClickApp(int id){
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("id", idApp[id-1]);
		WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballGarbelix/Appwall/set_AppwallClick.php", wwwForm);
		yield return _www;
		if (_www.error == null) {
			print ("OK");
		}else{
			print ("ERROR");
		}
	}

	public void ClickAppWall(int id){
		StartCoroutine(setClickApp (id));
	}
}
