using System;
using System.Globalization;
using System.IO;
using System.Text;
using Xunit;

// The engine stand-in holds one running game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, with a data folder of its own, and plays commands on it.</summary>
public sealed class Play : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    public readonly GameHost Host;

    /// <summary>Settings lines, when given, are written to the config folder's Config.txt first.</summary>
    public Play(params string[] settings)
    {
        if (settings.Length > 0)
            WriteConfigFile("Config.txt", settings);
        Host = new GameHost(DataPath, output);
    }

    public string ConfigFolder { get { return Path.Combine(DataPath, "Config"); } }

    public void WriteConfigFile(string name, params string[] lines)
    {
        Directory.CreateDirectory(ConfigFolder);
        File.WriteAllLines(Path.Combine(ConfigFolder, name), lines, Encoding.Unicode);
    }

    public string ReadConfigFile(string name)
    {
        return File.ReadAllText(Path.Combine(ConfigFolder, name), Encoding.Unicode);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>Runs the action under the named culture, such as one that writes a decimal comma.</summary>
    public static void InCulture(string name, Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(name);
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    public void Dispose()
    {
        Host.Quit();
        if (Directory.Exists(DataPath))
            Directory.Delete(DataPath, true);
    }
}
