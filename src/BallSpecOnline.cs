using UnityEngine;

/// <summary>
/// One instance per spawned ball of the online game; as BallSpec (BallContacts), reporting to
/// ScoreScriptOnline.
/// </summary>
public class BallSpecOnline : BallContacts
{

    private ScoreScriptOnline scoreScriptOnline;

    protected override void Awake()
    {
        scoreScriptOnline = GameObject.Find("Score").GetComponent<ScoreScriptOnline>();
        base.Awake();
    }

    protected override void Missed()
    {
        scoreScriptOnline.breakCombo();
    }

    protected override void CountBasket()
    {
        scoreScriptOnline.goal++;
    }

    protected override void ScoreBasket(bool clean, bool back_wall, bool isAmazing)
    {
        scoreScriptOnline.Score(clean, back_wall, isAmazing);
    }

}
