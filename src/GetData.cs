/*
 * On Awake, fetches a JSON array from a server. It caches five price strings from the array's
 * first element into PlayerPrefs under the coin1200 to coin150000 keys, passing each one through
 * Fa.faConvert first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class GetData: MonoBehaviour
{
    void Awake()
    {

        StartCoroutine(GetDataFromServer());

    }

    IEnumerator GetDataFromServer() {
        WWW _www = new WWW("http://203.0.113.10/moshtary/BasketballKhiabani/get_myapp.php");

        yield return _www;
        // On a request error nothing is written, so any values saved earlier stay in place.
        if (_www.error == null)
        {
            JsonData jsonInfo = JsonMapper.ToObject(_www.text);


            // An empty array is skipped; only element 0 is read, even when the array holds more.
            if (jsonInfo.Count > 0)
            {
                PlayerPrefs.SetString("coin1200", System.Collections.Fa.faConvert(jsonInfo[0]["Coin1200"].ToString()));
                PlayerPrefs.SetString("coin6000", System.Collections.Fa.faConvert(jsonInfo[0]["Coin6000"].ToString()));
                PlayerPrefs.SetString("coin18000", System.Collections.Fa.faConvert(jsonInfo[0]["Coin18000"].ToString()));
                PlayerPrefs.SetString("coin50000", System.Collections.Fa.faConvert(jsonInfo[0]["Coin50000"].ToString()));
                PlayerPrefs.SetString("coin150000", System.Collections.Fa.faConvert(jsonInfo[0]["Coin150000"].ToString()));

                PlayerPrefs.Save();
            }
        }

    }

}
