using System;
using System.IO;

/// <summary>
/// Starts the game and plays the script on standard input, one command a line. The persistent
/// data folder is the user's local application data.
/// </summary>
static class Program
{
    static void Main()
    {
        string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SnakeGame");
        GameHost host = new GameHost(dataPath, Console.Out);
        string line;
        while (host.Running && (line = Console.ReadLine()) != null)
            host.Run(line);
        host.Quit();
    }
}
