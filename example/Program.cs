using System;

/// <summary>
/// Starts the game on the stand-in engine and reads a player's commands, one a line, from
/// standard input (a terminal, a file or a pipe). README.md lists them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = Host.Launch();
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line))
        {
        }
    }
}
