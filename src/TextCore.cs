/*
 * Fills a 30-entry list of round labels and writes the shop's button texts once in Awake. Prices
 * and one-time reward flags are read from PlayerPrefs, each with a built-in default.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextCore : MonoBehaviour {

    public Text[] txtpstore;
    /// <summary>
    /// Awake writes indices 0 to 29, so the array must keep at least 30 slots, and a smaller size
    /// set on the serialized field makes Awake throw.
    /// </summary>
    public string[] strRound=new string[30];
    private void Awake()
    {
        strRound[0] = Fa.faConvert("دور اول");
        strRound[1] = Fa.faConvert("دور دوم");
        strRound[2] = Fa.faConvert("دور سوم");
        strRound[3] = Fa.faConvert("دور چهارم");
        strRound[4] = Fa.faConvert("دور پنجم");
        strRound[5] = Fa.faConvert("دور ششم");
        strRound[6] = Fa.faConvert("دور هفتم");
        strRound[7] = Fa.faConvert("دور هشتم");
        strRound[8] = Fa.faConvert("دور نهم");
        strRound[9] = Fa.faConvert("دور دهم");
        strRound[10] = Fa.faConvert("دور یازدهم");
        strRound[11] = Fa.faConvert("دور دوازدهم");
        strRound[12] = Fa.faConvert("دور سیزدهم");
        strRound[13] = Fa.faConvert("دور چهاردهم");
        strRound[14] = Fa.faConvert("دور پانزدهم");
        strRound[15] = Fa.faConvert("دور شانزدهم");
        strRound[16] = Fa.faConvert("دور هفدهم");
        strRound[17] = Fa.faConvert("دور هجدهم");
        strRound[18] = Fa.faConvert("دور نوزدهم");
        strRound[19] = Fa.faConvert("دور بیستم");
        strRound[20] = Fa.faConvert("دور بیست ویکم");
        strRound[21] = Fa.faConvert("دور بیست ودوم");
        strRound[22] = Fa.faConvert("دور بیست وسوم");
        strRound[23] = Fa.faConvert("دور بیست وچهارم");
        strRound[24] = Fa.faConvert("دور بیست وپنجم");
        strRound[25] = Fa.faConvert("دور بیست وششم");
        strRound[26] = Fa.faConvert("دور بیست وهفتم");
        strRound[27] = Fa.faConvert("دور بیست وهشتم");
        strRound[28] = Fa.faConvert("دور بیست ونهم");
        strRound[29] = Fa.faConvert("دور سی ام");

        // txtpstore needs at least nine entries, since indices 0 to 8 are written. The stored
        // number is appended after conversion, so only the word passes through faConvert, and the
        // number falls back to 60 when the key is unset.
        txtpstore[0].text = Fa.faConvert(" سکه")+PlayerPrefs.GetInt("randomNumberVideo",60);
        // Entries 1 to 5 show price strings kept under per-pack keys, used as stored without
        // conversion, with the given text as the default.
        txtpstore[1].text = PlayerPrefs.GetString("coin1200","1000 تومان");
        txtpstore[2].text = PlayerPrefs.GetString("coin6000","5000 تومان");
        txtpstore[3].text =PlayerPrefs.GetString("coin18000", "10,000 تومان");
        txtpstore[4].text =PlayerPrefs.GetString("coin50000", "20,000 تومان");
        txtpstore[5].text =PlayerPrefs.GetString("coin150000", "50,000 تومان");
        // Entries 8, 7 and 6 each show a coin reward while their flag is 0 or unset, and a plain
        // action label once the flag holds any other value.
        if (PlayerPrefs.GetInt("share",0)==0)
        {
            txtpstore[8].text = Fa.faConvert("130 سکه");
        }
        else
        {
            txtpstore[8].text = Fa.faConvert("ارسال");
        }
        if (PlayerPrefs.GetInt("joininsta",0)==0)
        {
            txtpstore[7].text = Fa.faConvert("100 سکه");
        }
        else
        {
            txtpstore[7].text = Fa.faConvert("عضویت");
        }
        if (PlayerPrefs.GetInt("jointelegram",0)==0)
        {

            txtpstore[6].text = Fa.faConvert("150 سکه");
        }
        else
            txtpstore[6].text = Fa.faConvert("عضویت");
    }
}
