// The console player: builds the scene named on the command line (game or adstest), then reads the
// player's commands from standard input until quit or the end of input (see README).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "";
            if (scene != "game" && scene != "adstest")
            {
                Console.Error.WriteLine("usage: dotnet run --project player -- game|adstest");
                return 2;
            }
            Commands.Load(scene);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Execute(line)) return 0;
            }
            Commands.Execute("quit");
            return 0;
        }
    }
}
