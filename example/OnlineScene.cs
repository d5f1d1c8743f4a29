// The online game scene: its scripts, the court, the "BallOnline" prefab and the spawn bounds; the
// kept back-end object's MatchScript is wired to this scene's objects.
using UnityEngine;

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
        Add<GameScriptOnline>("GameScript");
        Add<ShowScoreOnline>("ShowScore");
        Add<ActiveBtn>("ActiveBtn");
        Engine.Wire();
    }
}
