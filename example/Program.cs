// The start of the game: plays the Unity engine's part through the stand-in in stubs/. It sets up
// each scene's objects in code, runs the frames and takes typed commands (see README).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Game.Quit && (line = Console.ReadLine()) != null) Game.Run(line);
    }
}
