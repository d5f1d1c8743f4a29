using UnityEngine;

/// <summary>
/// One instance per spawned ball of the core game; records whether this shot touched the rim or
/// the board, went through the net and already counted, then reports it to ScoreScript, as
/// BallSpecChallenge.
/// </summary>
public class BallSpec : MonoBehaviour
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


    private GameObject backBoardAudioGameObject;
    private GameObject rimAudioGameObject;
    private GameObject groundAudioGameObject;
    private GameObject netAudioGameObject;
    private GameObject amazingChanceGameObject;

    private ScoreScript scoreScript;

    /// <summary>
    /// Rim hits during this shot; seven or more before a basket plays an "amazing" clip and is
    /// passed on as such.
    /// </summary>
    private int countCoillisionRim;

  
    public Rigidbody2D rigid;
    public AudioClip[] audioClipGround;
    public AudioClip[] amazingChance;   
    public AudioClip[] audioClipRim;
    public AudioClip audioClipBoard;
    public AudioClip audioClipNet;



    void Awake()
    {
        scoreScript = GameObject.Find("Score").GetComponent<ScoreScript>();
        backBoardAudioGameObject = GameObject.Find("BackBoardAudio");
        audioSourceBoard = backBoardAudioGameObject.GetComponent<AudioSource>();
        rimAudioGameObject = GameObject.Find("RimAudio");
        audioSourceRim = rimAudioGameObject.GetComponent<AudioSource>();
        groundAudioGameObject = GameObject.Find("GroundAudio");
        audioSourceGround = groundAudioGameObject.GetComponent<AudioSource>();
        netAudioGameObject = GameObject.Find("NetAudio");
        audioSourceNet = netAudioGameObject.GetComponent<AudioSource>();
        amazingChanceGameObject = GameObject.Find("AmazingChance");
        audioSourceAmazingChance = amazingChanceGameObject.GetComponent<AudioSource>();

        // A new game's first ball clears the lost-ball mark that achievements 14, 19 and 23 need
        // to stay 0.
        if (scoreScript.round == 1 && scoreScript.shoot == 0)
        {
            PlayerPrefs.SetInt("achivment14", 0);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Rim")
        {
            countCoillisionRim++;
            // Any rim contact means the basket, if it comes, is not scored as clean.
            clean=false;

            // Picks one of three clips, so audioClipRim needs at least three entries.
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

        
        // Only the first ground contact of a missed ball breaks the combo and marks a lost ball;
        // "can" stops later bounces from repeating it.
        if (other.gameObject.tag == "Ground" && !score && can)
        {
            // audioClipGround needs at least three entries.
            int b = Random.Range(0, 10000000) % 3;

            audioSourceGround.clip = audioClipGround[b];
            audioSourceGround.Play();    
            scoreScript.breakCombo();
            PlayerPrefs.SetInt("achivment14", 1);
            can = false;
        }
    }
    
    /// <summary>
    /// A basket counts only when the ball passes "Net1" before "Net2", so a ball coming up through
    /// the net from below does not score.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // After scoring, "Net1" is ignored so the same ball cannot arm a second basket.
        if(other.gameObject.tag == "Net1"  && !score)
        {
            fist_check = true;
        }
        if (other.gameObject.tag == "Net2" && fist_check  && can )
        {
            score = true;
            scoreScript.goal++;
            scoreScript.isBallGoal = true;
            GameObject.Find("TorGol").GetComponent<Animator>().Play("Toranim");
            audioSourceNet.clip = audioClipNet;
            audioSourceNet.Play();
            // Gravity is forced to 1 once the ball goes in, whatever value it had during the
            // shot.
            rigid.gravityScale = 1f;
            if(countCoillisionRim >= 7)
            {
                // amazingChance needs at least two clips.
                int a = Random.Range(0, 10000000) % 2;
                audioSourceAmazingChance.clip = amazingChance[a];
                audioSourceAmazingChance.Play();
                isAmazingChance = true;
            }
            scoreScript.Score(clean, back_wall, isAmazingChance);
        }
    }

}
