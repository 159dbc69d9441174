using UnityEngine;
using Xunit;

// The rules that the jobs rest on, where a fault would hide.
public class RuleTests : Play
{
    [Fact]
    public void MedalsGoByPointsAtTheirEdges()
    {
        int[] points = { 4, 5, 14, 15, 29, 30, 49, 50 };
        string[] medals = { "medals0", "medals1", "medals1", "medals2", "medals2", "medals3", "medals3", "medals4" };
        for (int i = 0; i < points.Length; i++)
        {
            Fall(points[i]);
            Host.Frame();
            Assert.Equal(medals[i], Get<SpriteRenderer>("medal").sprite.name);
        }
    }

    [Fact]
    public void HighScoreIsSavedOnlyWhenBeatenAndReadBackFromItsFile()
    {
        foreach ((int points, bool beaten, string best) in new[] { (3, true, "3"), (2, false, "3"), (4, true, "4") })
        {
            // Each game is a new run that reads the file again.
            PlayerPrefs.path = PlayerPrefs.path;
            Fall(points);
            Assert.Equal(beaten, Engine.newhs);
            Assert.Equal(best, Get<TextMesh>("maxpts").text);
        }
    }

    [Fact]
    public void TouchesOffTheButtonsThatTouchChecksDoNothing()
    {
        // On the menu a touch checks only start and rate; on the panel only retry.
        Assert.Equal("", Printed("touch 100 600", "touch 540 80"));
        Assert.NotNull(Find("logo"));
        Fall();
        WaitFor(() => Find("retry") != null);
        Assert.Equal("", Printed("touch 100 600", "touch 760 240"));
        Assert.NotNull(Find("retry"));
    }
}
