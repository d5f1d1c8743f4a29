using UnityEngine;

/// <summary>
/// One instance per spawned ball of the online game; as BallSpec, reporting to ScoreScriptOnline.
/// </summary>
public class BallSpecOnline : MonoBehaviour
{

    private bool fist_check = false;
    private bool score = false;
    private bool clean = true;
    private bool back_wall = false;
    private bool isAmazingChance = false;
    private bool can = true;

    private AudioSource audioSourceRim;
    private AudioSource audioSourceBoard;
    private AudioSource audioSourceGround;
    private AudioSource audioSourceNet;
    private AudioSource audioSourceAmazingChance;

    private ScoreScriptOnline scoreScriptOnline;

    private int countCoillisionRim; // seven or more rim hits before a basket make it "amazing"

    public Rigidbody2D rigid;
    public AudioClip[] audioClipGround;
    public AudioClip[] amazingChance;   
    public AudioClip[] audioClipRim;
    public AudioClip audioClipBoard;
    public AudioClip audioClipNet;

    void Awake()
    {
        scoreScriptOnline = GameObject.Find("Score").GetComponent<ScoreScriptOnline>();
        audioSourceBoard = GameObject.Find("BackBoardAudio").GetComponent<AudioSource>();
        audioSourceRim = GameObject.Find("RimAudio").GetComponent<AudioSource>();
        audioSourceGround = GameObject.Find("GroundAudio").GetComponent<AudioSource>();
        audioSourceNet = GameObject.Find("NetAudio").GetComponent<AudioSource>();
        audioSourceAmazingChance = GameObject.Find("AmazingChance").GetComponent<AudioSource>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Rim")
        {
            countCoillisionRim++;
            clean=false;
            int a = Random.Range(0, 10000000) % 3;
            audioSourceRim.clip = audioClipRim[a];
            audioSourceRim.Play();
        }   
        if (other.gameObject.tag == "Board")
        {
            back_wall = true;
            audioSourceBoard.clip = audioClipBoard;
            audioSourceBoard.Play();
        }        
        // Only the first ground contact of a missed ball breaks the combo.
        if (other.gameObject.tag == "Ground" && !score && can)
        {
            int b = Random.Range(0, 10000000) % 3;
            audioSourceGround.clip = audioClipGround[b];
            audioSourceGround.Play();    
            scoreScriptOnline.breakCombo();
            can = false;
        }
    }
    
    /// <summary>
    /// A basket counts only when the ball passes "Net1" before "Net2".
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Net1"  && !score)
        {
            fist_check = true;
        }
        if (other.gameObject.tag == "Net2" && fist_check  && can )
        {
            score = true;
            scoreScriptOnline.goal++;
            GameObject.Find("TorGol").GetComponent<Animator>().Play("Toranim");
            audioSourceNet.clip = audioClipNet;
            audioSourceNet.Play();
            rigid.gravityScale = 1f;
            if(countCoillisionRim >= 7)
            {
                int a = Random.Range(0, 10000000) % 2;
                audioSourceAmazingChance.clip = amazingChance[a];
                audioSourceAmazingChance.Play();
                isAmazingChance = true;
            }
            scoreScriptOnline.Score(clean, back_wall, isAmazingChance);
        }
    }

}
