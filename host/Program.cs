using System;
using System.IO;

/// <summary>
/// Starts the game and plays the script on standard input, one command a line. The persistent
/// data folder is the user's local application data, or the folder given after --data.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SnakeGame");
        if (args.Length == 2 && args[0] == "--data")
            dataPath = args[1];

        GameHost host = new GameHost(dataPath, Console.Out);
        string line;
        while (host.Running && (line = Console.ReadLine()) != null)
            host.Run(line);
        host.Quit();
    }
}
