using BookGame;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void PupilLogsInAndSeesMainScreen()
    {
        login("pupil01");
        Assert.Equal("王小明", label("UI Root/MainPanel/Window/labelName"));
    }
}
