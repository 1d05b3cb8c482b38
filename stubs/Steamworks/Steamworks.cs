// Store-client stand-in: no store client runs here, so it is never initialized.

public static class SteamManager
{
    public static bool Initialized
    {
        get { return false; }
    }
}

namespace Steamworks
{
    public static class SteamApps
    {
        /// <summary>The language the store client reports; without a client it is the default.</summary>
        public static string GetCurrentGameLanguage()
        {
            return "english";
        }
    }
}
