/*
 * Keeps the sound on/off choice in the PlayerPrefs key mute and applies it by moving the audio
 * mixer to the mute or unmute snapshot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class AudioSetting : MonoBehaviour {

    public GameObject mutebtn;


    public AudioMixerSnapshot mute;
    public AudioMixerSnapshot unmute;

    public Text activeText;

    void Start () {


        // A missing key reads as 0, so sound starts unmuted.
        if (PlayerPrefs.GetInt("mute", 0) == 1)
        {
            mute.TransitionTo(1f);
            activeText.text = Fa.faConvert("صدا : غیرفعال");
        }
        else
        {
            unmute.TransitionTo(0);
            activeText.text = Fa.faConvert("صدا : فعال");
        }



    }
	
    public void change()
    {
        if(PlayerPrefs.GetInt("mute", 0) == 1)
        {
            unmute.TransitionTo(0.2f);
            PlayerPrefs.SetInt("mute", 0);
            activeText.text = Fa.faConvert("صدا : فعال");
        }
        else
        {
            // Muting fades over one second. Unmuting takes 0.2 seconds here and is instant in
            // Start.
            mute.TransitionTo(1f);
            // The mute button is only ever shown here, never hidden.
            mutebtn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("mute", 1);
            activeText.text = Fa.faConvert("صدا : غیرفعال");
        }

        PlayerPrefs.Save();
    }

}
