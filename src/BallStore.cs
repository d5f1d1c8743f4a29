/*
 * Runs a ball shop of 15 balls whose state lives in PlayerPrefs: "getBallN" marks ball N as owned,
 * "numBall" holds the selected ball (1-based) and "scoreBall" its per-throw bonus. Balls 1 to 3
 * are always owned, ball 4 is unlocked through taplighScritp instead of coins, and the rest cost
 * "coin". countBuyBall sets countBall and fills the info panel, and buyBall and selectBall(0) then
 * act on that ball. All arrays are indexed by ball number minus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallStore : MonoBehaviour {
	public TaplighScript taplighScritp;
	/// <summary>
	/// Per-throw bonus by ball; selecting ball N copies addScore[N-1] into "scoreBall".
	/// </summary>
	public int[] addScore;
	/// <summary>
	/// Prices as text; buyBall parses them with int.Parse, but ball 4's entry is only shown,
	/// through Fa.faConvert.
	/// </summary>
	public string[] priceBall;

	public Image[] imgWhite;
	public Image imgInformationPanel;
	public GameObject imgCoin;
	public GameObject imgVideo;
	public GameObject panelNoCoin;
	public Sprite[] sprSelectBall;
	public Text txtCoinPanelInformation;
	public Text txtInformationPanelInfo;
	public Text txtCoin;
	public Button[] btnSale;
	public Button[] btnSelect;
	public Button btnBuyInfo;
	public Button btnSelectInfo;

	/// <summary>
	/// 1-based ball currently shown in the info panel.
	/// </summary>
	public int countBall;

	public Font myfont;
	public Font myfont1;

	/// <summary>
	/// Grants balls 1 to 3 on every launch and writes numBall's default back so the key exists. The
	/// loops need at least 15 entries in btnSale, btnSelect and imgWhite. For balls 4 to 15,
	/// ownership chooses between the sale and select buttons. The selected ball then also loses its
	/// select button and highlight overlay.
	/// </summary>
	void Awake() {
		PlayerPrefs.SetInt ("getBall1", 1);
		PlayerPrefs.SetInt ("getBall2", 1);
		PlayerPrefs.SetInt ("getBall3", 1);
		PlayerPrefs.SetInt ("numBall", PlayerPrefs.GetInt ("numBall", 1));
		for (int i = 0; i < 3; i++)
			if(PlayerPrefs.GetInt ("numBall",1) == i +1) {
				imgWhite [i].gameObject.SetActive (false);
				btnSelect [i].gameObject.SetActive (false);
			}
		for (int i = 3; i < 15; i++){
			if (PlayerPrefs.GetInt ("getBall" + (i + 1), 0) == 1) {
				btnSale [i].gameObject.SetActive (false);
				btnSelect [i].gameObject.SetActive (true);
			} else{
				btnSelect [i].gameObject.SetActive (false);
				btnSale [i].gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("numBall", 1) == i + 1) {
				imgWhite [i].gameObject.SetActive (false);
				btnSelect [i].gameObject.SetActive (false);
			}
		}

	}

	private void Start() {

	}

	/// <summary>
	/// Shows every overlay and select button first, then hides both for the chosen ball only if it
	/// is owned. i of 0 means countBall. Example: i = 5 and owned gives imgWhite[4] hidden,
	/// scoreBall = addScore[4] and numBall = 5.
	/// </summary>
	public void selectBall(int i){
		for (int j = 0; j < imgWhite.Length; j++) {
			imgWhite [j].gameObject.SetActive (true);
			btnSelect [j].gameObject.SetActive (true);
		}
		if (i == 0) {
			if (PlayerPrefs.GetInt ("getBall" + countBall, 0) == 1) {
				imgWhite [countBall - 1].gameObject.SetActive (false);
				PlayerPrefs.SetInt ("scoreBall", addScore [countBall - 1]);
				PlayerPrefs.SetInt ("numBall", countBall);
				PlayerPrefs.Save ();
				btnSelect [countBall - 1].gameObject.SetActive (false);
			}
		} else if (PlayerPrefs.GetInt ("getBall" + i, 0) == 1) {
			imgWhite [i-1].gameObject.SetActive (false);
			PlayerPrefs.SetInt ("scoreBall", addScore [i-1]);
			PlayerPrefs.SetInt ("numBall", i);
			PlayerPrefs.Save ();
			btnSelect [i-1].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Runs only for an unowned ball. Example: coin 120 and price "100" leave 20 coins and set
	/// getBallN to 1. Too few coins opens panelNoCoin.
	/// </summary>
	public void buyBall(){
		if (PlayerPrefs.GetInt ("getBall" + countBall, 0) == 0) {
			if (countBall == 4) {
				taplighScritp.BtnTaplighFreeBall ();
				// The UI updates here only if the call above has already set getBall4 by the time
				// it returns.
				if (PlayerPrefs.GetInt ("getBall4", 0) == 1) {
					btnSale [countBall - 1].gameObject.SetActive (false);
					btnSelect [countBall - 1].gameObject.SetActive (true);
					btnSelectInfo.gameObject.SetActive (true);
					btnBuyInfo.gameObject.SetActive (false);
				}
			} else {
				if (PlayerPrefs.GetInt ("coin", 0) - int.Parse (priceBall [countBall - 1]) >= 0) {
					PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin", 0) - int.Parse (priceBall [countBall - 1]));
					txtCoin.text = PlayerPrefs.GetInt ("coin", 0).ToString ();
					PlayerPrefs.SetInt ("getBall" + countBall, 1);
					PlayerPrefs.Save ();
					btnSale [countBall - 1].gameObject.SetActive (false);
					btnSelect [countBall - 1].gameObject.SetActive (true);
					btnSelectInfo.gameObject.SetActive (true);
					btnBuyInfo.gameObject.SetActive (false);
				} else {
					panelNoCoin.gameObject.SetActive (true);
				}
			}
			// Recounts owned balls 4 to 15 from scratch on every attempt, bought or not. Owning 4
			// and 7 gives 2.
			PlayerPrefs.SetInt ("achivment3", 0);
			for (int i = 4; i <= 15; i++){
				if (PlayerPrefs.GetInt ("getBall" + i, 0) == 1) {
					btnSale [i - 1].gameObject.SetActive (false);
					btnSelect [i - 1].gameObject.SetActive (true);
				}
				if (PlayerPrefs.GetInt ("getBall" + i, 0) == 1) {
					PlayerPrefs.SetInt ("achivment3", PlayerPrefs.GetInt ("achivment3", 0) + 1);
				}
			}
		}
	}

    public void openPanel(GameObject panel) {
		panel.gameObject.SetActive (true);
	}

	/// <summary>
	/// GetInt with no default reads a missing key as 0, so the buy button shows. Ball 4 shows its
	/// price text in myfont at size 35 with the video icon; other balls show a coin icon at size
	/// 43.
	/// </summary>
	public void countBuyBall(int i){
		if (PlayerPrefs.GetInt ("getBall" + i) == 1) {
			btnSelectInfo.gameObject.SetActive (true);
			btnBuyInfo.gameObject.SetActive (false);
		} else {
			btnSelectInfo.gameObject.SetActive (false);
			btnBuyInfo.gameObject.SetActive (true);
		}
		countBall = i;
		if (i == 4) {
			txtCoinPanelInformation.text = Fa.faConvert (priceBall [i - 1]);
			txtCoinPanelInformation.font = myfont;
			txtCoinPanelInformation.fontSize = 35;
			imgCoin.gameObject.SetActive (false);
			imgVideo.gameObject.SetActive (true);
		} else {
			txtCoinPanelInformation.text = priceBall [i - 1];
			txtCoinPanelInformation.font = myfont1;
			txtCoinPanelInformation.fontSize = 43;
			imgCoin.gameObject.SetActive (true);
			imgVideo.gameObject.SetActive (false);
		}
		// The bonus number comes first, followed by the converted label.
		txtInformationPanelInfo.text = addScore [i - 1] + " " + Fa.faConvert ("امتیاز اضافه برای هر پرتاب: ");
		imgInformationPanel.sprite = sprSelectBall [i - 1];
	}
}
