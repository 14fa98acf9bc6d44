/*
 * Runs the game without the engine and turns it into text. The static constructor hooks each scene
 * load to Scenes.Build and the quitting event to the quit flag. Start loads the first scene. Run
 * then turns each text command into axis values, a button press, a wait, or a brief contact
 * between two objects, and each of these advances frames through Step. Changes takes a snapshot of
 * what is visible, keyed by hierarchy path, and compares it with the snapshot from its last call.
 * Both depend on the shared quit and shown fields, so Start must come first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Breakout.Config;
using Breakout.Game;
using Breakout.MainMenu;

namespace Breakout.Example
{
    /// <summary>
    /// Plays Unity's part: starts the first scene, runs 60 frames a second, passes on the
    /// controllers and the touches, and tells what a player would see.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// One frame of game time, so a "wait 1.5" becomes Math.Round(1.5 * 60) = 90 calls of
        /// PlayerLoop.Step.
        /// </summary>
        public const float Frame = 1f / 60f;

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool quit;

        /// <summary>
        /// Maps each key (a hierarchy path, sometimes with a suffix such as " alpha") to the text
        /// last reported for it. Changes replaces this map on every call, so each call reports only
        /// what differs from the one before.
        /// </summary>
        private static Dictionary<string, string> shown = new Dictionary<string, string>();

        static Host()
        {
            // Threads without a culture of their own get the invariant culture, which writes
            // decimals with a dot. The ToString calls in Changes pass no culture, so they rely on
            // this.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // Every scene load, including the one Start asks for, builds that scene's objects
            // before any frame runs in it.
            SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
            Application.quitting += () => quit = true;
        }

        /// <summary>Loads the first scene, "GameInit", and runs the frame that opens the menu.</summary>
        public static void Start()
        {
            // Both values are reset so a second Start begins fresh. Because shown is now empty,
            // the next Changes reports every key as new.
            quit = false;
            shown.Clear();
            SceneManager.LoadScene("GameInit");
            Step(6);
        }

        /// <summary>Runs one command; returns what it did not understand, or null.</summary>
        public static string Run(string line)
        {
            // Repeated spaces give no empty words, so "wait  2" still reads as two words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            // The last word picks the player, so "hit Block1 p2" uses player 2's ball. Any other
            // last word means player 1.
            bool p2 = words.Last() == "p2";
            switch (words[0])
            {
                case "gamepad":
                case "remote1":
                case "remote2":
                    if (words.Length < 2) break;
                    // "remote1"[6] is '1', giving "Remote1". "gamepad" maps straight to "GamePad".
                    string controller = words[0] == "gamepad" ? "GamePad" : "Remote" + words[0][6];
                    // A stick command needs exactly two numbers: "gamepad stick 0.5 -1" sets
                    // GamePad_axisX to 0.5 and GamePad_axisY to -1. A word that is not a number
                    // throws from float.Parse instead of being returned as text.
                    if (words[1] == "stick" && words.Length == 4)
                    {
                        Input.SetAxis(controller + "_axisX", float.Parse(words[2], CultureInfo.InvariantCulture));
                        Input.SetAxis(controller + "_axisY", float.Parse(words[3], CultureInfo.InvariantCulture));
                        return null;
                    }
                    // Only lower-case words match, so "a" gives "A" and "plus" gives "Plus". "A"
                    // or an unlisted word gives null and ends as an unknown command.
                    string button = new[] { "Up", "Down", "Left", "Right", "A", "B", "Plus", "Minus" }.FirstOrDefault(b => b.ToLowerInvariant() == words[1]);
                    if (button == null) break;
                    // Down for a frame, then a tenth of a second passes, as when a player presses it
                    Input.PressButton(controller + "_" + button);
                    Step(6);
                    return null;
                case "wait":
                    // A missing or unreadable number breaks out to the unknown-command reply.
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) break;
                    // Seconds are rounded to whole frames. 0.01 s becomes 0.6, which rounds to 1
                    // frame. 0.005 s becomes 0.3, which rounds to 0 frames, so nothing runs.
                    Step((int)Math.Round(seconds * 60));
                    return null;
                case "hit":
                    // A block is found by its GameObject name, e.g. "Block2". With no name given,
                    // no block matches, because the length test sits inside the lambda.
                    Block block = Object.FindObjectsOfType<Block>().FirstOrDefault(b => words.Length > 1 && b.gameObject.name == words[1]);
                    if (block == null) return "no block " + (words.Length > 1 ? words[1] : "named");
                    // part is true, so the ball touches the block for one frame and the two are
                    // separated on the next.
                    return Touch(BallOf(p2), block.gameObject, true);
                case "catch":
                    // If several power-ups are falling, only the first one found is caught.
                    PowerUp powerUp = Object.FindObjectsOfType<PowerUp>().FirstOrDefault();
                    if (powerUp == null) return "no power-up is falling";
                    // The power-up touches the paddle of the PlayerControl whose player matches,
                    // and the two are not parted afterwards. If no such control exists, the paddle
                    // is null and Touch replies "nothing to touch here".
                    return Touch(powerUp.gameObject, Object.FindObjectsOfType<PlayerControl>().FirstOrDefault(c => c.player == Player(p2))?.paddle, false);
                case "bounce":
                    // The first object with SoundOnHit is used. In a built level that is the Wall.
                    return Touch(BallOf(p2), Object.FindObjectsOfType<SoundOnHit>().FirstOrDefault()?.gameObject, true);
            }
            // Reached by every break above and by any unknown first word. The whole original line
            // is echoed back.
            return "unknown command: " + line;
        }

        /// <summary>Lines for what changed on screen since the last call.</summary>
        public static IEnumerable<string> Changes()
        {
            // The scene key is always present, so a scene change shows up as "scene: name".
            Dictionary<string, string> now = new Dictionary<string, string> { ["scene"] = SceneManager.GetActiveScene().name };
            // Labels with empty text are skipped, so blanking a label reports it as "gone".
            foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            {
                now[Path(text.transform)] = text.text;
                // A button's colour reads "yellow" only when it is exactly yellow. Any other
                // colour reads as white.
                if (text.GetComponent<TextButton>() != null) now[Path(text.transform) + " colour"] = text.color == Color.yellow ? "yellow" : "white";
            }
            foreach (RawImage fade in Object.FindObjectsOfType<RawImage>()) now[Path(fade.transform) + " alpha"] = fade.color.a.ToString("0.00");
            foreach (Camera camera in Object.FindObjectsOfType<Camera>()) now[Path(camera.transform) + " display"] = camera.targetDisplay == 0 ? "TV" : "GamePad";
            foreach (PlayerControl control in Object.FindObjectsOfType<PlayerControl>())
            {
                // The paddle line shows the PlayerControl's y rotation: 0.0 for player 1 and 180.0
                // for player 2, as Scenes sets them.
                now[Path(control.transform) + " paddle"] = $"angle {control.transform.eulerAngles.y:0.0}, width {control.paddle.transform.localScale.x:0.00}";
            }
            // Only playing non-effect sounds, i.e. music, report a volume. A track that stops
            // therefore reports " volume gone".
            foreach (VolumeAdjust music in Object.FindObjectsOfType<VolumeAdjust>().Where(v => !v.isSoundEffect && v.sound.isPlaying))
            {
                now[Path(music.transform) + " volume"] = music.sound.volume.ToString("0.00");
            }
            foreach (Ball ball in Object.FindObjectsOfType<Ball>()) now[Path(ball.transform) + " speed"] = ball.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0");
            foreach (ScrollTexture scroll in Object.FindObjectsOfType<ScrollTexture>())
            {
                Vector2 offset = scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
                now[Path(scroll.transform) + " offset"] = $"{offset.x:0.00}, {offset.y:0.00}";
            }
            // Power-up types are listed in the order they are found. With none falling there is no
            // key, so the last one leaving reports "power-ups gone".
            string powerUps = string.Join(", ", Object.FindObjectsOfType<PowerUp>().Select(p => p.powerUpType));
            if (powerUps != "") now["power-ups"] = powerUps;
            // Removed keys are listed first, then new or changed values. For example, if a fade's
            // alpha goes from 1.00 to 0.95, only "Fade alpha: 0.95" is printed.
            List<string> lines = shown.Keys.Where(key => !now.ContainsKey(key)).Select(key => key + " gone").ToList();
            lines.AddRange(now.Where(pair => !shown.TryGetValue(pair.Key, out string before) || before != pair.Value).Select(pair => pair.Key + ": " + pair.Value));
            shown = now;
            return lines;
        }

        public static void Step(int frames)
        {
            // The loop stops early once quit is set, so no frames run after Application.Quit, even
            // if more were asked for.
            for (int i = 0; i < frames && !quit; i++) PlayerLoop.Step(Frame);
        }

        private static PLAYER Player(bool p2)
        {
            return p2 ? PLAYER.PLAYER2 : PLAYER.PLAYER1;
        }

        private static GameObject BallOf(bool p2)
        {
            return Object.FindObjectsOfType<Ball>().FirstOrDefault(b => b.player == Player(p2))?.gameObject;
        }

        /// <summary>The two objects touch for a frame, then part if asked.</summary>
        private static string Touch(GameObject a, GameObject b, bool part)
        {
            // Callers pass null when a ball, paddle or wall is missing, and that case returns text
            // instead of touching anything.
            if (a == null || b == null) return "nothing to touch here";
            PlayerLoop.Touch(a, b);
            Step(1);
            if (part) PlayerLoop.Part(a, b);
            Step(1);
            return null;
        }

        private static string Path(Transform transform)
        {
            // Builds the path recursively from the root, e.g. "TV/Main/Single Player" for a
            // main-menu button.
            return transform.parent == null ? transform.gameObject.name : Path(transform.parent) + "/" + transform.gameObject.name;
        }
    }
}
