using UnityEngine;

/// <summary>
/// What the core game's and the online game's ball contacts (BallSpec, BallSpecOnline) share: one
/// instance per spawned ball records whether this shot touched the rim or the board, went through
/// the net and already counted, with the sound of each contact. Each says what a miss and a basket
/// tell its score script.
/// </summary>
public abstract class BallContacts : MonoBehaviour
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

    /// <summary>
    /// The first ground contact of a missed ball.
    /// </summary>
    protected abstract void Missed();

    /// <summary>
    /// A basket, counted as soon as the ball is through the net.
    /// </summary>
    protected abstract void CountBasket();

    /// <summary>
    /// A basket, scored after its sounds.
    /// </summary>
    protected abstract void ScoreBasket(bool clean, bool back_wall, bool isAmazing);

    protected virtual void Awake()
    {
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

        
        // Only the first ground contact of a missed ball breaks the combo; "can" stops later
        // bounces from repeating it.
        if (other.gameObject.tag == "Ground" && !score && can)
        {
            // audioClipGround needs at least three entries.
            int b = Random.Range(0, 10000000) % 3;

            audioSourceGround.clip = audioClipGround[b];
            audioSourceGround.Play();    
            Missed();
            can = false;
        }
    }
    
    /// <summary>
    /// A basket counts only when the ball passes "Net1" before "Net2", so a ball coming up through
    /// the net from below does not score.
    /// </summary>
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
            score = true;
            CountBasket();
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
            ScoreBasket(clean, back_wall, isAmazingChance);
        }
    }

}
