/*
 * Grants one-time coin rewards for following two social pages and drives the update prompt. Each
 * follow button checks its own PlayerPrefs flag; on the first press it sets the flag, adds coins
 * to the shared "coin" key, plays a random coin clip and refreshes the counter text. On every
 * press it then starts a coroutine that opens the page. The update helpers compare stored version
 * keys, show a notice panel, or open an external store app or download link.
 */
using System.Collections;
using System.Collections.Generic;
using Backtory.Authentications;
using Backtory.Authentications.Request;
using Backtory.Clouds;
using Backtory.Core;
using Backtory.DeviceAccess;
using Backtory.InstallationAccess;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using BackRequest = Backtory.Clouds.Request;
using UnityEngine.UI;

public class FreeCoinScript : MonoBehaviour
{
    public AudioSource audioSource;
    /// <summary>
    /// Must hold at least four clips, because the reward code picks an index from 0 to 3.
    /// </summary>
    public AudioClip[] audioClipCoin;
    public Text Coin;
    public Button btnupdate;
    public UnityEngine.UI.Text txtJoinInsta;
    public UnityEngine.UI.Text txtJoinTelegram;
    public GameObject panelNoticeUpdate;

    private void instagram()
    {
        StartCoroutine(insta());
    }
    private IEnumerator insta()
    {
        PlayerPrefs.SetInt("joininsta", 1);
        PlayerPrefs.Save();
        Application.OpenURL("https://www.instagram.com/examplegamestudio/");
        // The wait is the coroutine's last step, so nothing runs after it.
        yield return new WaitForSeconds(1f);
    }

    public void btnInstaFunc()
    {
        // The flag defaults to 0, so the reward is paid only while the key is unset or 0; once it
        // is set, later presses take the else branch.
        if (PlayerPrefs.GetInt("joininsta", 0) == 0)
        {
            PlayerPrefs.SetInt("joininsta", 1);
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 100);
            // The integer Random.Range excludes its upper bound, so the remainder is 0 to 3; for
            // example, 9999998 % 4 gives 2.
            int nums = Random.Range(0, 10000000) % 4;
            audioSource.clip = audioClipCoin[nums];
            audioSource.Play();
            PlayerPrefs.Save();
            Coin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            txtJoinInsta.text = System.Collections.Fa.faConvert("عضویت");
        }
        else
        {
            txtJoinInsta.text = System.Collections.Fa.faConvert("عضویت");
            PlayerPrefs.SetInt("joininsta", 1);
            PlayerPrefs.Save();
        }

        // Runs after both branches, so the page opens on every press, rewarded or not.
        instagram();

    }
    private void telegram()
    {
        StartCoroutine(telegramBtn());
    }
    private IEnumerator telegramBtn()
    {

        PlayerPrefs.SetInt("jointelegram", 1);
        PlayerPrefs.Save();
        Application.OpenURL("https://t.me/example_game_studio");
        yield return new WaitForSeconds(1f);
    }
    public void btnTelegramFunc()
    {
        if (PlayerPrefs.GetInt("jointelegram", 0) == 0)
        {
            PlayerPrefs.SetInt("jointelegram", 1);
            // This pays 150 coins where the Instagram button pays 100; for example, 400 stored
            // coins become 550.
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + 150);
            int nums = Random.Range(0, 10000000) % 4;
            audioSource.clip = audioClipCoin[nums];
            audioSource.Play();
            PlayerPrefs.Save();
            Coin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            txtJoinTelegram.text = System.Collections.Fa.faConvert("عضویت");
        }

        else
        {
            PlayerPrefs.SetInt("jointelegram", 1);
            txtJoinTelegram.text = System.Collections.Fa.faConvert("عضویت");
            PlayerPrefs.Save();
        }

        telegram();

    }
    private IEnumerator updatesBtn()
    {
        // Shows the button only when the stored version is strictly greater than the local one;
        // both default to 0, so with neither key set the button stays hidden.
        if (PlayerPrefs.GetInt("version", 0) > PlayerPrefs.GetInt("versionme", 0))
        {
            btnupdate.gameObject.SetActive(true);
        }
        else
        {
            btnupdate.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0f);
    }

    public void btnUpdateFunc()
    {
        panelNoticeUpdate.gameObject.SetActive(true);
    }

    public void updateCafe()
    {
        CafeIntent ci = new CafeIntent();
        ci.OpenAPP("ir.valnodex.BasketballKhiabani");
    }

    public void updateDirect()
    {
        Application.OpenURL("https://apps.example/APK/Basketball.apk");
    }

    public void enterGameFirstTime()
    {
        PlayerPrefs.SetInt("enterToGame", 0);
    }

}
