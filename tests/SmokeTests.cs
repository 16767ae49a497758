using StandIn;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void MenuStarts()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        Assert.Contains("music menu", Engine.Events);
    }
}
