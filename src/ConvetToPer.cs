/*
 * Each frame, copies the text of hidden t1 and t3 through Fa.faConvert into t2 and t4.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvetToPer : MonoBehaviour {
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t4;

    void Start()
    {
        t1.gameObject.SetActive(false);
        t3.gameObject.SetActive(false);
    }

    void Update () {
        t2.text = Fa.faConvert(t1.text);
        t4.text = Fa.faConvert(t3.text);
    }
}
