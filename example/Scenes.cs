/*
 * Builds each scene's objects and Inspector values when Host's sceneLoaded hook calls Build with
 * the scene name. GameInit gets one component. MainMenu gets a TV menu and a GamePad menu with
 * volume, off-TV and high-score labels. A level gets the manager, GUI, pause menu, two players
 * with paddle and ball, power-up prefabs, blocks, background and wall. Small helpers create each
 * object and fill its fields. Panel decides which panels start hidden and where B goes back to,
 * and Link sets the focus and the up/down order after a panel's buttons exist.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Breakout.Config;
using Breakout.Game;
using Breakout.GUI;
using Breakout.MainMenu;
using TVMODE = Breakout.MainMenu.AbstractButton.TVMODE;

namespace Breakout.Example
{
    /// <summary>
    /// Builds each scene as it loads, with the objects and Inspector values a Unity scene file
    /// would hold. Art is blank: no meshes, images or audio data, only names and lengths.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names outside these three forms build nothing. "level12" gives Level(12), while a
        /// name like "levelX" throws from int.Parse.
        /// </summary>
        public static void Build(string scene)
        {
            if (scene == "GameInit") Obj("GameInit").AddComponent<GameInit>();
            else if (scene == "MainMenu") MainMenu();
            else if (scene.StartsWith("level")) Level(int.Parse(scene.Substring(5)));
        }

        private static void MainMenu()
        {
            MainMenuEvents events = Obj("MainMenuEvents").AddComponent<MainMenuEvents>();
            // The two fade-outs go from alpha 0 to 1 and are handed to MainMenuEvents. Only
            // FadeFromBlack starts at 1, aims at 0 and has fadeOutOnStart set.
            events.fadeOut = Fade("Fade", 0f, 1f, false);
            events.fadeOutGamePad = Fade("FadeGamePad", 0f, 1f, false);
            Fade("FadeFromBlack", 1f, 0f, true);
            // All three game modes start at level1.
            events.singlePlayerLevel = events.twoPlayerCoopLevel = events.twoPlayerVsLevel = "level1";

            // The menu has one track. Both menus give musikk[0] to their music volume button and
            // the shared Sample to their effects volume button.
            RandomMusic music = Music("Menu theme");
            VolumeAdjust sample = Sound(Obj("Sample"), "Sample", 0.5f);

            OffTvMode offTvMode = Obj("OffTvMode").AddComponent<OffTvMode>();
            // The same OffTvMode holds both menus. Only the TV menu stays active, and the GamePad
            // menu and info screen start hidden.
            offTvMode.tvMenu = Menu("TV", TVMODE.TV, events, music.musikk[0], sample, offTvMode);
            offTvMode.offTvMenu = Menu("GamePad", TVMODE.OFF_TV, events, music.musikk[0], sample, offTvMode);
            offTvMode.offTvMenu.SetActive(false);
            offTvMode.offTvInfoScreen = Label("OffTvInfo", null, "Playing on the Wii U GamePad").gameObject;
            offTvMode.offTvInfoScreen.SetActive(false);

            HighScore highScore = Obj("HighScore").AddComponent<HighScore>();
            highScore.singlePlayer = Label("SinglePlayer", highScore.gameObject, "Single player high score");
            highScore.twoPlayer = Label("TwoPlayer", highScore.gameObject, "Two player co-op high score");
            highScore.score = Label("Score", highScore.gameObject, "");
        }

        /// <summary>One display's menu: main menu, two player choices, controller choices and options.</summary>
        private static GameObject Menu(string display, TVMODE mode, MainMenuEvents events, VolumeAdjust track, VolumeAdjust sample, OffTvMode offTvMode)
        {
            GameObject root = Obj(display);
            // Main has no "from" panel, so it stays active and has nothing to go back to.
            PanelActivator main = Panel("Main", root, null);
            main.rememberLastButton = true;
            // Each panel goes back with B to the one it is opened from: Player2 to Player1,
            // Player1 to TwoPlayers, TwoPlayers and Options to Main.
            PanelActivator twoPlayers = Panel("TwoPlayers", root, main);
            PanelActivator player1 = Panel("Player1", root, twoPlayers);
            PanelActivator player2 = Panel("Player2", root, player1);
            PanelActivator options = Panel("Options", root, main);
            // Leaving Options with B calls saveOptions.
            options.goBackCallback.AddListener(events.saveOptions);

            // The argument order is the up/down order, and Single Player gets focus first.
            Link(main,
                Button<TextButton>(main, "Single Player", mode, null, events.startSinglePlayer),
                Button<TextButton>(main, "Two Players", mode, twoPlayers),
                Button<TextButton>(main, "Options", mode, options),
                Button<TextButton>(main, "Quit", mode, null, events.quitGame));
            Link(twoPlayers,
                Button<TextButton>(twoPlayers, "Co-op", mode, player1, events.selectTwoPlayerCoop),
                Button<TextButton>(twoPlayers, "Versus", mode, player1, events.selectTwoPlayerVs));
            Link(player1, Button<TextButton>(player1, "Player 1 press A", mode, player2, events.playerOneControllerSelected));
            // Once player 2 has pressed A the game is starting, so B no longer goes back
            Link(player2, Button<TextButton>(player2, "Player 2 press A", mode, null, player2.ignoreGoBackInput, events.playerTwoControllerSelected));

            // Volume and off-TV buttons go through Button<T> as TextButton subclasses and open no
            // panel.
            VolumeButton musicVolume = Button<VolumeButton>(options, "Music", mode, null);
            musicVolume.isMusicVolume = true;
            musicVolume.sound = track;
            // The "Volume" label is a child of the button, so its path reads e.g.
            // "TV/Options/Music/Volume".
            musicVolume.volumeInfo = Label("Volume", musicVolume.gameObject, "");
            VolumeButton effectsVolume = Button<VolumeButton>(options, "Effects", mode, null);
            effectsVolume.sound = sample;
            effectsVolume.volumeInfo = Label("Volume", effectsVolume.gameObject, "");
            OffTvOption offTv = Button<OffTvOption>(options, "Off-TV", mode, null);
            offTv.offTvMode = offTvMode;
            offTv.modeText = Label("Mode", offTv.gameObject, "");
            Link(options, musicVolume, effectsVolume, offTv);
            // Left and right of each volume button name that button itself. The Off-TV button gets
            // no left or right here.
            foreach (VolumeButton volume in new[] { musicVolume, effectsVolume }) volume.LEFT = volume.RIGHT = volume;
            return root;
        }

        private static void Level(int number)
        {
            GameManager manager = Obj("GameManager").AddComponent<GameManager>();
            manager.fadeOut = Fade("Fade", 0f, 1f, false);
            manager.fadeOutGamePad = Fade("FadeGamePad", 0f, 1f, false);
            Fade("FadeFromBlack", 1f, 0f, true);
            // A level has three tracks to choose from, against the menu's one.
            RandomMusic music = Music("Level theme 1", "Level theme 2", "Level theme 3");

            TvModeSetup tvModeSetup = Obj("TvModeSetup").AddComponent<TvModeSetup>();
            tvModeSetup.gameCamera = Obj("GameCamera").AddComponent<Camera>();
            tvModeSetup.dummyCamera = Obj("DummyCamera").AddComponent<Camera>();
            tvModeSetup.guiTv = Obj("TV");
            tvModeSetup.guiGamePad = Obj("GamePad");
            tvModeSetup.offTvModeMsg = Label("OffTvModeMsg", null, "Playing on the Wii U GamePad").gameObject;
            tvModeSetup.offTvModeMsg.SetActive(false);

            GameGui gui = Obj("GameGui").AddComponent<GameGui>();
            gui.timeoutMsg = Label("TimeoutMsg", gui.gameObject, "Time out!").gameObject;
            gui.gameOverMsg = Label("GameOverMsg", gui.gameObject, "Game over").gameObject;
            gui.levelCompleteMsg = Label("LevelCompleteMsg", gui.gameObject, "Level complete!").gameObject;
            gui.gameCompleteMsg = Label("GameCompleteMsg", gui.gameObject, "Game complete!").gameObject;
            gui.highScoreMsg = Label("HighScoreMsg", gui.gameObject, "New high score!").gameObject;
            gui.vsModeMsg = Label("VsModeMsg", gui.gameObject, "Game over").gameObject;
            // Reflection fills paired fields. "lives" sets lives1 to a label under the TV root and
            // lives2 to one under the GamePad root. vsMode labels have their first copy parented
            // under vsModeMsg, and highscorePoints1 under highScoreMsg. A name with no matching
            // public field makes GetField return null, and SetValue then throws.
            foreach (string field in new[] { "lives", "time", "player1score", "player2score", "levelMsg", "timeBonus", "totalScore", "highscorePoints", "vsModeLoser", "vsModeWinner" })
            {
                GameObject tvParent = field.StartsWith("vsMode") ? gui.vsModeMsg : field == "highscorePoints" ? gui.highScoreMsg : tvModeSetup.guiTv;
                typeof(GameGui).GetField(field + "1").SetValue(gui, Label(field, tvParent, ""));
                typeof(GameGui).GetField(field + "2").SetValue(gui, Label(field, tvModeSetup.guiGamePad, ""));
            }
            // All six messages start hidden, plus the TV copies of the time bonus and total score.
            // timeBonus2 and totalScore2 are not hidden here.
            foreach (GameObject hidden in new[] { gui.timeoutMsg, gui.gameOverMsg, gui.levelCompleteMsg, gui.gameCompleteMsg, gui.highScoreMsg, gui.vsModeMsg, gui.timeBonus1.gameObject, gui.totalScore1.gameObject })
            {
                hidden.SetActive(false);
            }

            PauseMenu pauseMenu = Obj("PauseMenu").AddComponent<PauseMenu>();
            // The pause menu shares the manager's TV fade.
            pauseMenu.fadeout = manager.fadeOut;
            pauseMenu.pMenu = Panel("PausePanel", pauseMenu.gameObject, null);
            // Panel leaves a panel with no "from" active, so the pause panel is hidden here by
            // hand.
            pauseMenu.pMenu.gameObject.SetActive(false);
            Link(pauseMenu.pMenu,
                Button<TextButton>(pauseMenu.pMenu, "Resume", TVMODE.BOTH, null, pauseMenu.unpauseGame),
                Button<TextButton>(pauseMenu.pMenu, "Pause music", TVMODE.BOTH, null, music.pausePlay),
                Button<TextButton>(pauseMenu.pMenu, "Resume music", TVMODE.BOTH, null, music.unpausePlay),
                Button<TextButton>(pauseMenu.pMenu, "Stop music", TVMODE.BOTH, null, music.stop),
                Button<TextButton>(pauseMenu.pMenu, "Play music", TVMODE.BOTH, null, music.play),
                Button<TextButton>(pauseMenu.pMenu, "Quit to menu", TVMODE.BOTH, null, pauseMenu.quitGame));

            foreach (PLAYER player in new[] { PLAYER.PLAYER1, PLAYER.PLAYER2 })
            {
                PlayerControl control = Obj(player == PLAYER.PLAYER1 ? "Player1" : "Player2").AddComponent<PlayerControl>();
                control.player = player;
                // Player 2 is turned 180 degrees about y. The ball copies its player's rotation,
                // and Ball.Launch moves along transform.forward, so the two balls launch in
                // opposite directions.
                control.transform.eulerAngles = new Vector3(0f, player == PLAYER.PLAYER1 ? 0f : 180f, 0f);
                // The paddle and ball carry the tags "Paddle" and "Ball".
                control.paddle = Obj("Paddle", control.gameObject, "Paddle");
                control.paddle.AddComponent<Collider>();
                GameObject ball = Obj("Ball", control.gameObject, "Ball");
                ball.transform.eulerAngles = control.transform.eulerAngles;
                ball.AddComponent<Collider>();
                ball.AddComponent<Rigidbody>();
                ball.AddComponent<Ball>().player = player;
            }

            GameObject prefabs = Obj("Prefabs");
            // The parent is inactive, so every power-up made under it is an inactive prefab.
            prefabs.SetActive(false);
            // Makes one power-up per PowerupType value, each with its own pick-up and destroy
            // sounds.
            PowerUp[] powerUps = Enum.GetValues<PowerUp.PowerupType>().Select(type =>
            {
                PowerUp powerUp = Obj(type.ToString(), prefabs).AddComponent<PowerUp>();
                powerUp.powerUpType = type;
                powerUp.gameObject.AddComponent<Collider>();
                powerUp.pickUpSound = Sound(Obj("PickUpSound", powerUp.gameObject), "Power up", 1f);
                powerUp.destroySound = Sound(Obj("DestroySound", powerUp.gameObject), "Power up gone", 1f);
                return powerUp;
            }).ToArray();

            // One 0.5 s clip is shared, added to every block under the name "Woggle".
            AnimationClip woggle = new AnimationClip { length = 0.5f };
            // Later levels have more blocks
            for (int i = 1; i <= 2 + number / 5; i++)
            {
                GameObject block = Obj("Block" + i, null, "Block");
                // x = 2i - 4 spaces the blocks 2 apart, so Block1 sits at -2, Block2 at 0 and
                // Block3 at 2.
                block.transform.position = new Vector3(i * 2f - 4f, 0f, 3f);
                block.AddComponent<Collider>();
                block.AddComponent<Renderer>();
                block.AddComponent<Animation>().AddClip(woggle, "Woggle");
                Sound(block, "Block hit", 0.3f);
                // Every block gets the full array of power-up prefabs.
                block.AddComponent<Block>().powerupList = powerUps;
            }

            GameObject background = Obj("Background");
            background.AddComponent<Renderer>();
            background.AddComponent<ScrollTexture>().scrollSpeed = new Vector2(0.05f, 0.02f);

            GameObject wall = Obj("Wall");
            wall.AddComponent<Collider>();
            Sound(wall, "Wall bounce", 0.2f);
            // SoundOnHit makes the wall the target of Host's "bounce" command.
            wall.AddComponent<SoundOnHit>();
        }

        private static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
        {
            GameObject gameObject = new GameObject(name) { tag = tag };
            // A null parent gives a null transform parent, leaving the object at the root of the
            // hierarchy.
            gameObject.transform.parent = parent?.transform;
            return gameObject;
        }

        private static Text Label(string name, GameObject parent, string text)
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        private static Fade Fade(string name, float alphaStart, float alphaTarget, bool fadeOutOnStart)
        {
            RawImage image = Obj(name).AddComponent<RawImage>();
            // The alpha is set to the start value now, so the first Changes already reports it.
            image.color = new Color(1f, 1f, 1f, alphaStart);
            Fade fade = image.gameObject.AddComponent<Fade>();
            fade.texture = image;
            fade.alphaStart = alphaStart;
            fade.alphaTarget = alphaTarget;
            fade.fadeOutOnStart = fadeOutOnStart;
            return fade;
        }

        /// <summary>A sound that plays only when asked, on the given object.</summary>
        private static VolumeAdjust Sound(GameObject on, string clip, float seconds, bool isSoundEffect = true)
        {
            AudioSource source = on.AddComponent<AudioSource>();
            // The clip is mono at 44100 Hz and lasts the given seconds. For example, 0.3 s gives
            // 13230 samples, which comes back as a length of 0.3.
            source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
            VolumeAdjust sound = on.AddComponent<VolumeAdjust>();
            sound.sound = source;
            sound.isSoundEffect = isSoundEffect;
            // Every sound built here has dontPlayOnStart set.
            sound.dontPlayOnStart = true;
            return sound;
        }

        private static RandomMusic Music(params string[] tracks)
        {
            RandomMusic music = Obj("Music").AddComponent<RandomMusic>();
            music.autoPlay = true;
            // Tracks are 90 s long and marked as non-effects, which is what makes Host report
            // their volume while they play.
            music.musikk = tracks.Select(track => Sound(Obj(track, music.gameObject), track, 90f, false)).ToArray();
            return music;
        }

        /// <summary>A panel; one opened from another is hidden until then, hides that menu and goes back there with B.</summary>
        private static PanelActivator Panel(string name, GameObject parent, PanelActivator from)
        {
            PanelActivator panel = Obj(name, parent).AddComponent<PanelActivator>();
            // The "from" panel is both the one hidden on opening and the one B returns to.
            panel.hideMenuOnActivate = panel.goBackMenu = from;
            panel.gameObject.SetActive(from == null);
            return panel;
        }

        private static T Button<T>(PanelActivator panel, string label, TVMODE mode, PanelActivator opens, params UnityAction[] callbacks) where T : TextButton, new()
        {
            // The label text doubles as the object name, so a button's path ends with its label.
            Text text = Label(label, panel.gameObject, label);
            T button = text.gameObject.AddComponent<T>();
            button.tvMode = mode;
            // These two colours are the ones Host's Changes tells apart.
            button.activeColor = Color.yellow;
            button.inactiveColor = Color.white;
            button.activateMenu = opens;
            // Listeners are added in argument order.
            foreach (UnityAction callback in callbacks) button.onEnterCallback.AddListener(callback);
            return button;
        }

        /// <summary>The first button gets focus when the panel opens; up and down move along the list.</summary>
        private static void Link(PanelActivator panel, params AbstractButton[] buttons)
        {
            // The first button gets focus and buttonList holds only the rest. One button gives an
            // empty list, and zero buttons throw on buttons[0].
            panel.activeButton = buttons[0];
            panel.buttonList = buttons.Skip(1).ToArray();
            for (int i = 1; i < buttons.Length; i++)
            {
                // Only neighbours are linked, so the first button gets no UP and the last no DOWN
                // here.
                buttons[i - 1].DOWN = buttons[i];
                buttons[i].UP = buttons[i - 1];
            }
        }
    }
}
