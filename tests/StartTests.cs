/*
 * Checks start-up twice. The first session uses default settings and asserts that the logo, the
 * loading bar, the main menu texts and the title music all appear. The second runs under a culture
 * that writes a decimal comma, with a publisher screen and a fractional publisher duration in
 * Config.txt.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsWithTheLogosAndTheLoadingBarAndReachesTheMainMenu()
    {
        using (Play play = new Play())
        {
            string output = play.Run("wait 7", "show");

            Assert.Contains("Loading screen: studioLogo fades in", output);
            Assert.Contains("Loading screen: loading 100%", output);
            Assert.Contains("State: GameStateMainMenu", output);
            Assert.Contains("Text dialogMainMenu/MenuFramework/MainMenu_BtnPlayAdventure/Text: Play", output);
            Assert.Contains("Text dialogMainMenu/CoinText: 0", output);
            Assert.Contains("Playing musicTitle", output);
            Assert.DoesNotContain("Exception", output);
        }

        // Under de-DE the value 1.5 must still be read as 1.5 and kept in the dot form in
        // Config.txt.
        Play.InCulture("de-DE", () =>
        {
            using (Play play = new Play("hasPublisher=True", "publisherDuration=1.5", "isFullScreen=False"))
            {
                Assert.Contains("State: GameStateMainMenu", play.Run("wait 12"));
                Assert.Equal(1.5f, LoadingManager.Instance.publisherDuration);
                // Confirming the options dialog must leave Config.txt with the dot form.
                play.Run("click MainMenu_BtnOption", "click Option_BtnOK");
                Assert.Contains("publisherDuration=1.5", play.ReadConfigFile("Config.txt"));
            }
        });
    }
}
