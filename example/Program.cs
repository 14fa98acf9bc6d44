using System;

namespace Breakout.Example
{
    /// <summary>
    /// Starts the game and reads commands from standard input, one a line, printing after each
    /// what a player would see. The end of input, or Quit in the menu, ends the run.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            Print();
            string line;
            while (!Host.quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(Host.Run(line) ?? "");
                Print();
            }
        }

        private static void Print()
        {
            foreach (string change in Host.Changes()) Console.WriteLine("  " + change);
        }
    }
}
