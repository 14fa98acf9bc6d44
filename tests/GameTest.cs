using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Breakout.Example;
using Breakout.Wii;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Breakout.Tests
{
    /// <summary>Each test starts the game as the example does, on a fresh PlayerPrefs file.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string prefsFile = Path.GetTempFileName();

        protected GameTest()
        {
            Time.timeScale = 1f;
            Controller.disableInput = false;
            Restart("");
            Run("gamepad stick 0 0", "remote1 stick 0 0", "remote2 stick 0 0");
        }

        public void Dispose()
        {
            File.Delete(prefsFile);
        }

        protected static string Scene => SceneManager.GetActiveScene().name;

        /// <summary>Starts the game again, as at the next start of the console.</summary>
        protected void Restart(string prefs = null)
        {
            if (prefs != null) File.WriteAllText(prefsFile, prefs);
            PlayerPrefs.FilePath = prefsFile;
            Host.Start();
        }

        protected static void Run(params string[] lines)
        {
            foreach (string line in lines) Assert.Null(Host.Run(line));
        }

        protected static T Find<T>(string name = null) where T : Component
        {
            return Object.FindObjectsOfType<T>().First(c => name == null || c.gameObject.name == name);
        }

        /// <summary>What the stand-in engine says on the console while the lines run.</summary>
        protected static string Heard(params string[] lines)
        {
            TextWriter console = Console.Out;
            StringWriter heard = new StringWriter();
            Console.SetOut(heard);
            try
            {
                Run(lines);
            }
            finally
            {
                Console.SetOut(console);
            }
            return heard.ToString();
        }

        /// <summary>Versus mode from the menu: the GamePad is player 1, the first Wii Remote player 2.</summary>
        protected static void StartVersus()
        {
            Run("gamepad down", "gamepad a", "gamepad down", "gamepad a", "gamepad a", "remote1 a");
        }
    }
}
