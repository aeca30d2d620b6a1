using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingFillsThenHomeShowsAssetsAndRank()
    {
        // At 1 second the loading bar must be 40 to 59 percent full. At 3 seconds home is showing.
        var run = PlayerRun.Start("wait 1; show ViewLoading; wait 2; show ViewHome/NodeTop");

        Assert.Matches("tmp_bar \"(4[0-9]|5[0-9])%\"", run.Shown(0));
        Assert.Matches("img_bar fill=0\\.(4|5)", run.Shown(0));
        string top = run.Shown(1);
        Assert.Contains("tmp_coin \"1K\"", top);
        Assert.Contains("tmp_gem \"20\"", top);
        Assert.Contains("tmp_rank \"青铜I\"", top);
        Assert.Contains("img_bar fill=0.00", top);
        Assert.DoesNotContain("[Exception]", run.Log);
    }
}
