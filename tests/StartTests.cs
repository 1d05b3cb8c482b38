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
    }
}
