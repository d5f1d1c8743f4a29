// The challenge scene (Move, Dafe and Object): its scripts, the court, the challenge's ball and its
// four "Object" balls, the clock and the spawn bounds; the continue's video and the back key share
// the game's panels.
using UnityEngine;

public static partial class Scenes
{
    static void GamePlayChallenge()
    {
        Court();
        ChallengeScoreScript score = Add<ChallengeScoreScript>("Score");
        score.basketball = Ball<BallShotChallenge, BallSpecChallenge>("BallChallenge");
        score.ballChallenge = new GameObject[4];
        for (int i = 0; i < 4; i++) score.ballChallenge[i] = Ball<BallShotChallenge, BallSpecChallenge>("Object" + (i + 1));
        score.scopeX = Floats(-5, -2);
        score.scopeY = Floats(-2, -1);
        score.scopeZ = 0;
        score.sprSelectBall = new Sprite[15];
        ChallengeGameScript game = Add<ChallengeGameScript>("GameScript");
        Add<ChallengeShowScript>("ShowScore").mytime = 30;
        TaplighScriptChallenge video = Add<TaplighScriptChallenge>("TaplighScriptChallenge");
        Add<RankingController>("RankingController");
        ActiveBtn back = Add<ActiveBtn>("ActiveBtn");
        Engine.Wire();
        // The video's continue closes the game's own resume and finish panels.
        video.panelresume = game.panelResume;
        video.panelFinishRound = game.panelFinishRound;
        back.pauseMenu = game.panelPauseGame;
    }
}
