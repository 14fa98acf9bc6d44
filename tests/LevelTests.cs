using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Breakout.Config;
using Breakout.Game;
using Breakout.GUI;
using Breakout.MainMenu;
using Breakout.Wii;
using Xunit;
using Object = UnityEngine.Object;

namespace Breakout.Tests
{
    public class LevelTests : GameTest
    {
        private static float Speed(Ball ball) => ball.GetComponent<Rigidbody>().velocity.magnitude;

        private static float Angle(PLAYER player) => Find<PlayerControl>(player == PLAYER.PLAYER1 ? "Player1" : "Player2").transform.eulerAngles.y;

        [Fact]
        public void SinglePlayerResetsStatsAndLoadsLevel1ForTheControllerThatChose()
        {
            GameManager.lives = 0;
            GameManager.player1score = 99;
            GameManager.currentLevel = 7;
            Run("remote1 a");

            Assert.Equal("level1", Scene);
            Assert.Equal((3, 0, 1), (GameManager.lives, GameManager.player1score, GameManager.currentLevel));
            Assert.Single(Object.FindObjectsOfType<PlayerControl>());
            Run("wait 4", "gamepad stick 1 0", "wait 0.5");
            Assert.Equal(0f, Angle(PLAYER.PLAYER1));
            Run("remote1 stick 1 0", "wait 0.5");
            Assert.True(Angle(PLAYER.PLAYER1) < 0f);
        }

        [Fact]
        public void TwoPlayersPickControllersInTurnAndTheSameOneIsRefused()
        {
            Run("gamepad down", "gamepad a", "gamepad a", "gamepad a", "gamepad a");
            Assert.Equal(GameMode.TWO_PLAYER_COOP, GameConfig.gameMode);
            Assert.Equal("MainMenu", Scene);

            Run("remote2 a", "wait 4", "remote2 stick -1 0", "wait 0.5");
            Assert.Equal("level1", Scene);
            Assert.Equal(0f, Angle(PLAYER.PLAYER1));
            Assert.True(Angle(PLAYER.PLAYER2) > 180f);
        }

        [Fact]
        public void BlocksSoundOnContactScoreWhenLeftAndTheLastOneEndsTheLevelWithATimeBonus()
        {
            Run("gamepad a", "wait 3.8");
            Assert.Equal(GameState.START, GameConfig.gameState);
            Assert.Equal(0f, Speed(Find<Ball>()));
            Run("wait 0.2");
            Assert.Equal(GameState.PLAYING, GameConfig.gameState);
            Assert.Equal(30f, Speed(Find<Ball>()), 3);

            string heard = Heard("hit Block1", "hit Block1");
            Assert.Contains("sound: Block hit at volume 0.80 on Tv", heard);
            Assert.Contains("animation: Block1", heard);
            Assert.Equal(10, GameManager.player1score);
            Assert.Single(Object.FindObjectsOfType<PowerUp>());

            Run("wait 5", "hit Block2", "wait 0.6");
            Assert.Equal(GameState.LEVEL_COMPLETE_SCREEN, GameConfig.gameState);
            Assert.Equal(60 + 10 * (int)GameManager.currentGameTime, GameManager.player1score);
            Run("wait 5.1");
            Assert.Equal("level2", Scene);
            Assert.Equal(2, GameManager.currentLevel);
        }

        [Fact]
        public void HitsScoreByTimeSinceThatPlayersLastHitAndOnlyVersusScoresPlayerTwoApart()
        {
            StartVersus();
            Run("wait 4.1");
            int[] points = new[] { 0f, 9.9f, 19.9f, 29.9f, 30.1f }.Select(wait =>
            {
                Run("wait " + wait);
                int before = GameManager.player2score;
                GameManager.updateBlockScore(PLAYER.PLAYER2);
                return GameManager.player2score - before;
            }).ToArray();
            Assert.Equal(new[] { 10, 50, 30, 20, 10 }, points);
            Assert.Equal(0, GameManager.player1score);

            GameConfig.gameMode = GameMode.TWO_PLAYER_COOP;
            GameManager.updateBlockScore(PLAYER.PLAYER2);
            Assert.Equal(10, GameManager.player1score);
        }

        [Fact]
        public void StickTurnsThePaddleUpToItsTopSpeedWhichAPowerUpLowersForItsTime()
        {
            Run("gamepad a", "wait 4.1", "gamepad stick -1 0", "wait 1");
            // 0.25 turns a second at most, reached after an eighth of a second
            Assert.InRange(Angle(PLAYER.PLAYER1), 83f, 86f);

            Run("gamepad stick 0 0", "wait 1");
            float stopped = Angle(PLAYER.PLAYER1);
            Assert.InRange(stopped, 88f, 92f);
            Run("wait 1");
            Assert.Equal(stopped, Angle(PLAYER.PLAYER1));

            Run("gamepad stick 1 0", "wait 1");
            float turning = Angle(PLAYER.PLAYER1);
            Find<PlayerControl>().speedPowerUp(-0.15f, 2f);
            Run("wait 1");
            Assert.Equal(0.1f * 360f, turning - Angle(PLAYER.PLAYER1), 1);
            Run("wait 1.1");
            Assert.Equal(0.25f, Find<PlayerControl>().maxRotationSpeed);
        }

        [Fact]
        public void CaughtPowerUpsActForTheirTimeAndUncaughtOnesExpire()
        {
            Run("gamepad a", "wait 4.1");
            PowerUp[] prefabs = Find<Block>().powerupList;
            Transform paddle = Find<PlayerControl>().paddle.transform;
            foreach (PowerUp.PowerupType type in new[] { PowerUp.PowerupType.PADDLE_SIZE_INCREASE, PowerUp.PowerupType.BALL_SPEED, PowerUp.PowerupType.EXTRA_TIME, PowerUp.PowerupType.ONE_UP })
            {
                Object.Instantiate(prefabs.First(p => p.powerUpType == type));
                Assert.Contains("sound: Power up at", Heard("catch"));
            }
            Run("wait 0.5");
            Assert.Equal(1.3f, paddle.localScale.x, 3);
            Assert.Equal(60f, Speed(Find<Ball>()), 3);
            Assert.True(GameManager.currentGameTime > 255f);
            Assert.Equal(4, GameManager.lives);

            Run("wait 30");
            Assert.Equal(1f, paddle.localScale.x, 3);
            Assert.Equal(30f, Speed(Find<Ball>()), 3);

            Object.Instantiate(prefabs[0]);
            Assert.Contains("sound: Power up gone", Heard("wait 10.1"));
            Assert.Empty(Object.FindObjectsOfType<PowerUp>());
        }

        [Fact]
        public void VersusBlocksDropNoExtraTimeOrOneUp()
        {
            StartVersus();
            Run("wait 4.1");
            foreach (Block block in Object.FindObjectsOfType<Block>())
            {
                block.powerupList = block.powerupList.Where(p => p.powerUpType >= PowerUp.PowerupType.EXTRA_TIME).ToArray();
            }
            Run("hit Block1", "hit Block2 p2");
            Assert.Empty(Object.FindObjectsOfType<PowerUp>());
            Assert.Equal((10, 10), (GameManager.player1score, GameManager.player2score));
        }

        [Fact]
        public void TimeOutCostsALifeAndRestartsThenGameOverSavesANewHighScore()
        {
            Run("gamepad a", "wait 4", "hit Block1");
            GameManager.currentGameTime = 0.5f;
            Run("wait 0.6");
            Assert.Equal(GameState.TIMEOUT, GameConfig.gameState);
            Assert.Equal(2, GameManager.lives);
            Run("wait 4.1");
            Assert.Equal(GameState.START, GameConfig.gameState);
            Assert.Equal(2, Object.FindObjectsOfType<Block>().Length);

            GameManager.lives = 1;
            Run("wait 4");
            GameManager.currentGameTime = 0.5f;
            Run("wait 4.7");
            Assert.Equal(GameState.GAME_OVER, GameConfig.gameState);
            Assert.True(Find<GameGui>().gameOverMsg.activeSelf);
            Run("wait 5.1");
            Assert.Equal(GameState.HIGH_SCORE, GameConfig.gameState);
            Assert.Contains("highscore_single=10", File.ReadAllText(prefsFile));
            Run("wait 10.2");
            Assert.Equal("MainMenu", Scene);
            Assert.Equal("000010", Find<HighScore>().score.text);
        }

        [Fact]
        public void AScoreEqualToTheHighScoreIsNoNewHighScore()
        {
            Run("gamepad a", "wait 4.1");
            GameManager.player1score = GameConfig.highscoreSinglePlayer = 500;
            GameConfig.gameState = GameState.GAME_OVER;
            Run("wait 5.1");
            Assert.Equal(GameState.GAME_END, GameConfig.gameState);
        }

        [Fact]
        public void FinishingLevel20InVersusNamesTheWinnerOrADrawThenReturnsToTheMenu()
        {
            StartVersus();
            GameManager.currentLevel = 20;
            SceneManager.LoadScene("level20");
            Run("wait 4.1");
            Run(Object.FindObjectsOfType<Block>().Select(b => "hit " + b.gameObject.name + " p2").ToArray());
            Run("wait 0.6");
            Assert.Equal(GameState.LEVEL_COMPLETE_SCREEN, GameConfig.gameState);
            Run("wait 5.1");
            Assert.Equal(GameState.GAME_COMPLETE, GameConfig.gameState);
            Assert.Equal("PLAYER 2 Wins", Find<GameGui>().vsModeWinner1.text);
            GameManager.player1score = GameManager.player2score;
            Run("wait 0.1");
            Assert.Equal("It's a draw!", Find<GameGui>().vsModeWinner1.text);
            Run("wait 8");
            Assert.Equal(GameState.GAME_END, GameConfig.gameState);
            Run("wait 5.1");
            Assert.Equal("MainMenu", Scene);
        }

        [Fact]
        public void PlusPausesMinusResumesAndQuitFadesToTheMenu()
        {
            Run("gamepad a", "wait 4.1", "remote2 plus");
            PanelActivator pause = Find<PauseMenu>().pMenu;
            Assert.Equal(0f, Time.timeScale);
            Assert.True(pause.gameObject.activeSelf);
            float time = GameManager.currentGameTime;
            Run("wait 2");
            Assert.Equal(time, GameManager.currentGameTime);

            Run("gamepad minus", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(pause.gameObject.activeSelf);
            Assert.True(GameManager.currentGameTime < time - 1f);

            Run("gamepad plus", "gamepad down", "gamepad down", "gamepad down", "gamepad down", "gamepad down", "gamepad a");
            Assert.Equal(GameState.QUIT, GameConfig.gameState);
            Assert.Equal(1f, Time.timeScale);
            Run("wait 1");
            Assert.Equal("MainMenu", Scene);
        }

        [Fact]
        public void MusicNeverPlaysTheSameTrackTwiceRunningAndPausesResumesStopsAndPlays()
        {
            Run("gamepad a", "wait 0.1");
            RandomMusic music = Find<RandomMusic>();
            VolumeAdjust last = music.musikk.Single(t => t.sound.isPlaying);
            for (int i = 0; i < 20; i++)
            {
                music.stop();
                Assert.DoesNotContain(music.musikk, t => t.sound.isPlaying);
                music.play();
                VolumeAdjust track = music.musikk.Single(t => t.sound.isPlaying);
                Assert.NotSame(last, track);
                last = track;
            }
            music.pausePlay();
            Run("wait 0.1");
            Assert.False(last.sound.isPlaying);
            music.unpausePlay();
            Assert.True(last.sound.isPlaying);
        }

        [Fact]
        public void FadeMovesAlphaToItsTargetInTheGivenTimeThenLoadsTheScene()
        {
            Fade fade = Find<Fade>("Fade");
            Run("wait 1");
            Assert.InRange(Find<UnityEngine.UI.RawImage>("FadeFromBlack").color.a, -0.03f, 0f);

            fade.fadeIn(2f, "level1");
            Run("wait 1");
            Assert.Equal(0.5f, fade.texture.color.a, 1);
            Assert.Equal("MainMenu", Scene);
            Run("wait 1.05");
            Assert.Equal("level1", Scene);
        }

        [Fact]
        public void BackgroundScrollsByScrollSpeedPerSecond()
        {
            Run("gamepad a");
            ScrollTexture scroll = Find<ScrollTexture>();
            Vector2 before = scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
            Run("wait 2");
            Vector2 after = scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
            Assert.Equal(before.x + 2f * scroll.scrollSpeed.x, after.x, 3);
            Assert.Equal(before.y + 2f * scroll.scrollSpeed.y, after.y, 3);
        }

        [Fact]
        public void SoundsPlayAtTheStoredVolumeTimesTheirModifierCappedAtOneOnceTheirClipLoads()
        {
            Restart("breakout_sound_volume=50");
            Run("gamepad a", "wait 4.1");
            Assert.Contains("sound: Wall bounce at volume 0.50 on Tv", Heard("bounce"));

            VolumeAdjust wall = Find<SoundOnHit>().GetComponent<VolumeAdjust>();
            wall.volumeModifier = 3f;
            wall.play();
            Assert.Equal(1f, wall.sound.volume);

            wall.stop();
            wall.sound.clip = AudioClip.Create("Loading", 44100, 1, 44100, false);
            wall.play();
            Assert.False(wall.sound.isPlaying);
            Assert.True(wall.isPlaying());
            Run("wait 0.05");
            Assert.True(wall.sound.isPlaying);
        }

        [Fact]
        public void DisabledInputReadsNothing()
        {
            Run("gamepad a", "wait 4.1");
            Controller.disableInput = true;
            Run("gamepad stick 1 0", "gamepad plus", "wait 0.5");
            Assert.Equal(0f, Angle(PLAYER.PLAYER1));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
