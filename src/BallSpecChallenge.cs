/*
 * Tracks one ball's contacts with the rim, board, ground and two net triggers, plays the matching
 * sounds, and reports the outcome to the ChallengeScoreScript found on the "Score" object. A
 * basket counts only when the ball enters Net1 and then Net2, and only before it has touched the
 * ground. The first ground contact instead breaks the combo, and this happens once per ball. Rim
 * contacts mark the shot as not clean, and seven or more of them add an extra sound and flag to
 * the reported basket.
 */
using UnityEngine;

public class BallSpecChallenge : MonoBehaviour
{

    /// <summary>
    /// Set when the ball enters the Net1 trigger; Net2 counts only after it, so the ball has to
    /// pass the nets top first.
    /// </summary>
    private bool fist_check = false;
    private bool score = false;
    /// <summary>
    /// Starts true and is cleared by any rim contact; it is passed to Score, so only a shot that
    /// never touched the rim earns the clean bonus.
    /// </summary>
    private bool clean = true;
    private bool isAmazingChance = false;
    /// <summary>
    /// Cleared by the first ground contact, so the miss is reported only once and a later pass
    /// through the nets no longer counts.
    /// </summary>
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

    private ChallengeScoreScript scoreScriptChallenge;

    /// <summary>
    /// Rim contacts of this ball so far, compared with 7 when a basket is scored.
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
        // Each named object must exist with the expected component, otherwise these lookups throw
        // when the ball is created.
        scoreScriptChallenge = GameObject.Find("Score").GetComponent<ChallengeScoreScript>();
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
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Rim")
        {
            countCoillisionRim++;
            clean=false;

            // Random.Range with ints excludes its upper bound, so a is 0, 1 or 2 and audioClipRim
            // needs at least three clips.
            int a = Random.Range(0, 10000000) % 3;
            audioSourceRim.clip = audioClipRim[a];
            // Sounds play only in the Move or Dafe modes; in Object mode the rim hit is still
            // counted but stays silent.
            if (PlayerPrefs.GetInt("Move", 0) == 1)
            {
                audioSourceRim.Play();
            }
            if (PlayerPrefs.GetInt("Dafe") == 1)
            {
                audioSourceRim.Play();
            }
        }   
        if (other.gameObject.tag == "Board")
        {
            audioSourceBoard.clip = audioClipBoard;
            if (PlayerPrefs.GetInt("Move", 0) == 1)
            {
                audioSourceBoard.Play();
            }
            if (PlayerPrefs.GetInt("Dafe") == 1)
            {
                audioSourceBoard.Play();
            }

          
        }        

        
        // Ignored once this ball has scored, so a basket that falls to the floor does not break
        // the combo.
        if (other.gameObject.tag == "Ground" && !score && can)
        {
            int b = Random.Range(0, 10000000) % 3;

            audioSourceGround.clip = audioClipGround[b];
            audioSourceGround.Play();    
            // Resets the streak in the score script so that the next basket starts a new combo at
            // one.
            scoreScriptChallenge.breakCombo();
            can = false;
        }
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        // After scoring, "Net1" and "Net2" are ignored so the same ball cannot score a second
        // basket, e.g. by bouncing back up through the lower net.
        if(other.gameObject.tag == "Net1"  && !score)
        {
            fist_check = true;
        }
        if (other.gameObject.tag == "Net2" && fist_check  && can && !score)
        {
            if (fist_check == true)
            {              
                score = true;
                scoreScriptChallenge.goal++;
                scoreScriptChallenge.isBallGoal = true;
                GameObject.Find("TorGol").GetComponent<Animator>().Play("Toranim");
                audioSourceNet.clip = audioClipNet;
                audioSourceNet.Play();
                rigid.gravityScale = 1f;
                if(countCoillisionRim >= 7)
                {
                    // Index 0 or 1, so amazingChance needs two clips.
                    int a = Random.Range(0, 10000000) % 2;
                    audioSourceAmazingChance.clip = amazingChance[a];
                    audioSourceAmazingChance.Play();
                    isAmazingChance = true;
                }
                // Example: a ball that hit the rim twice before dropping in reports clean as false
                // and isAmazingChance as false; one with eight rim hits reports both as true after
                // it.
                scoreScriptChallenge.Score(clean,isAmazingChance);
            }
            else{
                can = false;
            }
        }
    }

}
