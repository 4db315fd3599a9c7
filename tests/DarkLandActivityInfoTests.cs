/*
 * Tests the Dark Land info widget, which is opened on top of the server list panel. On opening, it
 * checks the labels and crystal count, and that the time row and background height follow the
 * timing flag. It checks the minutes:seconds display after a darkland command and the helper that
 * splits seconds. It also checks the confirm box for adding time, which sends the request only
 * from its first button, while either button closes it.
 */
using GwScene;
using Network;
using Xunit;

public class DarkLandActivityInfoTests : HostTest
{
    private const string Widget = "DarkLandActivityInfo/";

    /// <summary>
    /// The server list panel from the shipped file is opened first, then the widget through the
    /// start's open command.
    /// </summary>
    private static void OpenWidget()
    {
        Program.OpenPanel(Program.ReadServerList("serverlist.json"));
        Run("open UI/DarkLandActivityInfo");
    }

    [Theory]
    [InlineData(true, 120)]
    [InlineData(false, 75)]
    public void AwakeSetsLabelsAndTheTimeRowFollowsTiming(bool timing, int height)
    {
        // Both values are set before opening, because the labels and the time row are checked
        // straight after the widget comes up.
        DarkLandLogic.IsTiming = timing;
        LPersistentData.props.SetBaseProp(RolebaseAttribute.MagicCrystal, 42);
        OpenWidget();

        Assert.Equal("Time left", Text(Widget + "Time/Desc"));
        Assert.Equal("Magic crystals", Text(Widget + "Num/Desc"));
        Assert.Equal("42", Text(Widget + "Num/Value/Label"));
        Assert.Equal(timing, Node(Widget + "Time").activeSelf);
        Assert.Equal(height, Node(Widget + "Bg").GetComponent<UISprite>().height);
    }

    [Fact]
    public void SetDataShowsMinutesSecondsAndCount()
    {
        OpenWidget();
        // 125 seconds with a count of 3. Since 125 = 2 × 60 + 5, the time label reads 02:05,
        // zero-padded, and the count label reads 3.
        Run("darkland 125 3");

        Assert.Equal("02:05", Text(Widget + "Time/Value/Label"));
        Assert.Equal("3", Text(Widget + "Num/Value/Label"));
    }

    [Fact]
    public void TransSecondsToTimeSplitsWholeMinutes()
    {
        int min, sec, total;
        // 3599 seconds gives 59 minutes and 59 seconds, and the total echoes the input. 60 checks
        // the boundary: exactly 1 minute and 0 seconds.
        GameTime.TransSecondsToTime(3599, out min, out sec, out total);
        Assert.Equal(new[] { 59, 59, 3599 }, new[] { min, sec, total });
        GameTime.TransSecondsToTime(60, out min, out sec, out total);
        Assert.Equal(new[] { 1, 0 }, new[] { min, sec });
    }

    [Theory]
    [InlineData("Button1", true)]
    [InlineData("Button2", false)]
    public void AddTimeSendsOnlyOnConfirmAndEitherButtonCloses(string button, bool sends)
    {
        DarkLandLogic.IsTiming = true;
        OpenWidget();
        Run("click " + Widget + "Time/Button");

        Assert.Equal("Spend crystals to add time to the Dark Land?", Text("MessageBox/Text"));
        Assert.Equal("Confirm", Text("MessageBox/Button1/Label"));
        Assert.Equal("Cancel", Text("MessageBox/Button2/Label"));

        // Button1 is Confirm, and only it logs the add-time request. Either button removes the
        // message box.
        Run("click MessageBox/" + button);
        Assert.Equal(sends ? new[] { "Send DarkLandAddTime" } : new string[0], Connection.log);
        Assert.Null(Node("MessageBox"));
    }
}
