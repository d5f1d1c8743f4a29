// The core game scene (ball and timed mode, and the tutorial): its scripts, the court, the "Ball"
// prefab and the Inspector's per-round tables for 30 rounds.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void GamePlay()
    {
        Court();
        ScoreScript score = Add<ScoreScript>("Score");
        score.basketball = Ball<BallShot, BallSpec>("Ball");
        score.limit = 10;
        // The Inspector's round: GameScript's Awake shows round 1's background before Start's
        // Reset, and the help scene never runs startScoreScript, which would set ScoreScript's.
        score.round = 1;
        score.darsad1 = Fill(30, 20);
        score.darsad2 = Fill(30, 20);
        score.darsad3 = Fill(30, 20);
        score.min1 = Fill(30, 100);
        score.max1 = Fill(30, 100);
        score.min2 = Fill(30, 10);
        score.max2 = Fill(30, 10);
        score.min3 = Fill(30, 50);
        score.max3 = Fill(30, 50);
        score.timegoal = Fill(30, 2);
        score.timecleangoal = Fill(30, 3);
        score.scopex = Floats(-5, -4, -3, -2);
        score.scopey = Floats(-2, -1);
        score.scopez = 0;
        score.sprSelectBall = new Sprite[15];
        score.sprNumGoal = new Sprite[10];
        GameScript game = Add<GameScript>("GameScript");
        game.round = 1;
        game.intShowPowerUp = new[] { 3, 6, 9, 12, 15, 18, 21, 24, 27 };
        game.dotsub = Enumerable.Range(0, 30).Select(i => Math.Min(i, 20)).ToArray();
        game.mpoints = new int[30];
        game.audioClipCoin = new AudioClip[4];
        ShowScore show = Add<ShowScore>("ShowScore");
        show.mytime = 30;
        show.imgbackarray = new Sprite[30];
        // The one ball counter on the screen, which the three scripts update.
        score.txtnumball = show.txtnumball = game.txtnumball = Add<Text>("txtnumball");
        CoreHelp help = Add<CoreHelp>("CoreHelp");
        help.basketball = score.basketball;
        TaplighScriptCore video = Add<TaplighScriptCore>("TaplighScriptCore");
        PowerUp powerUp = Add<PowerUp>("PowerUp");
        // The one balance label on the screen, which the four scripts update.
        game.txtImgCoin = video.txtCoin = powerUp.txtCoin = Add<MainController>("MainController").txtcoin = Add<Text>("txtCoin");
        Add<RankingController>("RankingController");
        Add<TextCore>("TextCore");
        Add<AchivmenPlay>("AchivmenPlay").visualAchivment = Popup();
        ActiveBtn back = Add<ActiveBtn>("ActiveBtn");
        LocallAd localAd = Add<LocallAd>("LocallAd");
        Add<AudioBtn>("AudioBtn");
        new GameObject("EarnCanvas");
        Engine.Wire();
        // The promotion that the end-of-round panel shows is the one its close button closes.
        localAd.panelLocalAd = game.panelLocalAd;
        // The video's resume, the back key's pause menu and the game share the game's panels.
        video.panelresume = game.panelresume;
        video.panelFinishRound = game.panelFinishRound;
        video.imgCoin = game.imgCoin;
        back.pauseMenu = game.panelPauseGame;
    }
}
