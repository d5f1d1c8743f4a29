// The online game scene: its scripts, the court, the "BallOnline" prefab and the spawn bounds; the
// kept back-end object's MatchScript is wired to this scene's objects. The score and shot labels
// that the scripts compare as numbers start at "0", as the scene file holds them, the score label
// is one Text for both scripts that write it, and the end buttons start locked.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void GamePlayOnline()
    {
        Court();
        ScoreScriptOnline score = Add<ScoreScriptOnline>("Score");
        score.ballBasket = Ball<BallShotOnline, BallSpecOnline>("BallOnline");
        score.scopeX = Floats(-5, -2);
        score.scopeY = Floats(-2, -1);
        score.scopeZ = 0;
        score.sprSelectBall = new Sprite[15];
        score.txtScoreMe = Zero("txtScoreMe");
        score.txtNumMe = Zero("txtNumMe");
        score.txtScorePlayer = Zero("txtScorePlayer");
        score.txtNumPlayer = Zero("txtNumPlayer");
        score.txtScorePlayerCore = Zero("txtScorePlayerCore");
        score.btnMainMenu = Locked("btnMainMenu");
        score.btnRanking = Locked("btnRanking");
        score.btnReload = Locked("btnReload");
        Add<GameScriptOnline>("GameScript");
        Add<ShowScoreOnline>("ShowScore").txtScoreMe = score.txtScoreMe;
        Add<ActiveBtn>("ActiveBtn");
        Engine.Wire();
    }

    static Button Locked(string name)
    {
        Button b = Add<Button>(name);
        b.interactable = false;
        return b;
    }

    static Text Zero(string name)
    {
        Text t = Add<Text>(name);
        t.text = "0";
        return t;
    }
}
