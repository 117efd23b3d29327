using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void J1_LaunchHandsOverToStoryShowingTheTitle()
    {
        Assert.Contains("TitleScreen", Show("Canvas"));
        Assert.DoesNotContain("05_Home", Show("Canvas"));
        Assert.Equal("Story", UnityEngine.Application.loadedLevelName);
    }
}
