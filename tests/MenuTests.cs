/*
 * Drives the main menu with scripted gamepad and remote inputs and checks what the player would
 * see and what gets stored. The covered behaviour is start-up loading of preferences, the rotating
 * high score, focus and submenu navigation, going back with B, volume steps, the off-TV option and
 * quitting. Restart seeds stored preferences as newline-separated key=value text. Run feeds
 * commands in order, Find looks up scene components, and prefsFile is read back to confirm what
 * was saved. Assertions depend on button order: two downs from the first button reach Options and
 * three reach Quit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Breakout.Config;
using Breakout.Example;
using Breakout.MainMenu;
using Xunit;

namespace Breakout.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void StartUpReadsTheStoredOffTvFlagAndHighScoresThenOpensTheMenu()
        {
            // The seeded single-player score of 420 should appear zero-padded to six digits as
            // 000420.
            Restart("breakout_offtv=1\nhighscore_single=420\nhighscore_coop=77");

            Assert.Equal("MainMenu", Scene);
            Assert.True(GameConfig.offTVmode);
            Assert.Equal(77, GameConfig.highscoreTwoPlayer);
            Assert.True(Find<OffTvMode>().offTvMenu.activeSelf);
            Assert.False(Find<OffTvMode>().tvMenu.activeSelf);
            // The single-player score is shown first, and the coop value only appears after the
            // timed switch.
            Assert.Equal("000420", Find<HighScore>().score.text);
        }

        [Fact]
        public void MenuHighScoreAlternatesBetweenSingleAndCoopEverySevenSeconds()
        {
            Restart("highscore_single=420\nhighscore_coop=77");
            HighScore highScore = Find<HighScore>();

            // At 6.8 seconds the single score is still shown. The extra 0.2 crosses the
            // seven-second mark and switches to coop, and seven more seconds switch back.
            Run("wait 6.8");
            Assert.Equal("000420", highScore.score.text);
            Run("wait 0.2");
            Assert.Equal("000077", highScore.score.text);
            Assert.True(highScore.twoPlayer.gameObject.activeSelf);
            Assert.False(highScore.singlePlayer.gameObject.activeSelf);
            Run("wait 7");
            Assert.Equal("000420", highScore.score.text);
        }

        [Fact]
        public void DpadMovesFocusAOpensASubMenuAndBGoesBackToTheRememberedButton()
        {
            Text options = Find<Text>("Options");
            // Focus shows as yellow text and every other button stays white.
            Run("gamepad down", "gamepad down");
            Assert.Equal(Color.yellow, options.color);
            Assert.Equal(Color.white, Find<Text>("Single Player").color);

            Run("gamepad a", "gamepad b", "gamepad down", "gamepad down", "gamepad a");
            Assert.True(Find<PanelActivator>("Options").isActive);
            Assert.False(options.gameObject.activeInHierarchy);

            // B must return to the remembered button, so Options is highlighted again rather than
            // the first button.
            Run("gamepad b");
            Assert.True(options.gameObject.activeInHierarchy);
            Assert.Equal(Color.yellow, options.color);
            Assert.Equal(Color.white, Find<Text>("Single Player").color);
        }

        [Fact]
        public void BLeavesAPanelButNotAfterIgnoreGoBackInput()
        {
            // Opens nested panels down to Player2, so the following B steps back one level to
            // Player1.
            Run("gamepad down", "gamepad a", "gamepad a", "gamepad a");
            PanelActivator player2 = Find<PanelActivator>("Player2");
            Run("gamepad b");
            Assert.False(player2.gameObject.activeSelf);
            Assert.True(Find<PanelActivator>("Player1").isActive);

            // Player 2's button asks to ignore B; the same controller is refused, so the menu stays
            Run("gamepad a", "gamepad a", "gamepad b");
            Assert.True(player2.gameObject.activeSelf);
            Assert.Equal("MainMenu", Scene);

            // A panel that remembers its last button but has no first button still goes back with B
            PanelActivator noFirstButton = new GameObject("NoFirstButton").AddComponent<PanelActivator>();
            noFirstButton.rememberLastButton = true;
            noFirstButton.buttonList = new AbstractButton[0];
            noFirstButton.goBackMenu = player2;
            Run("wait 0.1", "gamepad b");
            Assert.False(noFirstButton.gameObject.activeSelf);
        }

        [Fact]
        public void VolumesStepByTenWithinBoundsAndAreSavedWhenLeavingOptions()
        {
            Run("gamepad down", "gamepad down", "gamepad a");
            VolumeButton music = Find<VolumeButton>("Music");
            VolumeButton effects = Find<VolumeButton>("Effects");

            // One step right gives 70%, so Music starts at 60%. Each step adds ten and the value
            // is capped, so five steps end at 100% rather than 110%.
            Run("gamepad right");
            Assert.Equal("70%", music.volumeInfo.text);
            Assert.True(music.sound.sound.isPlaying);
            Assert.Equal(0.7f, music.sound.sound.volume, 3);
            Run("gamepad right", "gamepad right", "gamepad right", "gamepad right");
            Assert.Equal("100%", music.volumeInfo.text);

            // One down moves to Effects, and nine lefts must reach 0% and hold there. The preview
            // sound volume follows the percentage, for example 0.7 for 70%.
            Run(Enumerable.Repeat("gamepad left", 9).Prepend("gamepad down").ToArray());
            Assert.Equal("0%", effects.volumeInfo.text);
            Assert.True(effects.sound.sound.isPlaying);
            Assert.Equal(0f, effects.sound.sound.volume);

            // Volumes are not written while they are adjusted. Only leaving Options with B saves
            // both values.
            Assert.DoesNotContain("volume", File.ReadAllText(prefsFile));
            Run("gamepad b");
            Assert.Contains("breakout_music_volume=100", File.ReadAllText(prefsFile));
            Assert.Contains("breakout_sound_volume=0", File.ReadAllText(prefsFile));
        }

        [Fact]
        public void OffTvOptionEnablesOnFirstPressSwapsMenusAndIsReadAtTheNextStart()
        {
            // Opens Options and moves down to the off-TV option, which starts as Disabled.
            Run("gamepad down", "gamepad down", "gamepad a", "gamepad down", "gamepad down");
            OffTvOption option = Find<OffTvOption>();
            Assert.Equal("Disabled", option.modeText.text);

            Run("gamepad a");
            Assert.Equal("Enabled", option.modeText.text);
            Assert.True(Find<OffTvMode>().offTvMenu.activeSelf);
            Assert.False(Find<OffTvMode>().tvMenu.activeSelf);
            Assert.Contains("breakout_offtv=1", File.ReadAllText(prefsFile));

            // Clearing the static flag before Restart shows that the enabled state is read back
            // from the saved prefs.
            GameConfig.offTVmode = false;
            Restart();
            Assert.True(GameConfig.offTVmode);
            // Starts a game with remote1 A and waits 4.1 seconds. In off-TV mode the game camera
            // renders to display 1 and sounds play on the GamePad.
            Run("remote1 a", "wait 4.1");
            Assert.Equal(1, Find<Camera>("GameCamera").targetDisplay);
            Assert.False(Find<Breakout.Game.TvModeSetup>().guiTv.activeSelf);
            Assert.True(Find<Breakout.Game.TvModeSetup>().guiGamePad.activeSelf);
            Assert.Contains("sound: Block hit at volume 0.80 on GamePad\n", Heard("hit Block1"));
        }

        [Fact]
        public void QuitInTheMenuEndsTheRun()
        {
            // Quit only sets Host.quit when it is pressed, not when it gains focus.
            Run("gamepad down", "gamepad down", "gamepad down");
            Assert.False(Host.quit);
            Run("gamepad a");
            Assert.True(Host.quit);
        }
    }
}
