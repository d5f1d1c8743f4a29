using UnityEngine;

/// <summary>
/// One instance per spawned ball of the core game; records whether this shot touched the rim or
/// the board, went through the net and already counted (BallContacts), then reports it to
/// ScoreScript, as BallSpecChallenge.
/// </summary>
public class BallSpec : BallContacts
{

    private ScoreScript scoreScript;

    protected override void Awake()
    {
        scoreScript = GameObject.Find("Score").GetComponent<ScoreScript>();
        base.Awake();

        // A new game's first ball clears the lost-ball mark that achievements 14, 19 and 23 need
        // to stay 0.
        if (scoreScript.round == 1 && scoreScript.shoot == 0)
        {
            PlayerPrefs.SetInt("achivment14", 0);
        }
    }

    // A missed ball also marks a lost ball.
    protected override void Missed()
    {
        scoreScript.breakCombo();
        PlayerPrefs.SetInt("achivment14", 1);
    }

    protected override void CountBasket()
    {
        scoreScript.goal++;
        scoreScript.isBallGoal = true;
    }

    protected override void ScoreBasket(bool clean, bool back_wall, bool isAmazing)
    {
        scoreScript.Score(clean, back_wall, isAmazing);
    }

}
