/*
 * Tests the leaderboard rows, a flag loaded by country code and a picture loaded from a URI, each
 * given one short step to finish, and the console listing of the custom GUI.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    [Fact]
    public void AFlagIsLoadedByNameAndAnUnknownOneLeavesTheTextureEmpty()
    {
        Host.Clear();
        loadcountryimage flag = new GameObject("Row").AddComponent<loadcountryimage>();
        flag.loadnowimg = "us";
        loadcountryimage unknown = new GameObject("Row").AddComponent<loadcountryimage>();
        // An unknown code must leave the texture null rather than fail.
        unknown.loadnowimg = "xx";
        Host.Step(0.02f);

        UITexture texture = flag.GetComponent<UITexture>();
        Assert.Equal(56, texture.mainTexture.width);
        Assert.Equal(42, texture.height);
        Assert.Equal(14, texture.depth);
        Assert.Null(unknown.GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void APictureTakesTheDownloadedImagesSize()
    {
        Host.Clear();
        string file = Path.Combine(Path.GetTempPath(), "picture.png");
        // The image is written to a temporary file so it can be loaded through a file URI; the
        // texture takes its 3 by 2 size while the widget is 55 wide.
        File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAADklEQVR42mP4DwMMcBYAs2AR7yvfVyQAAAAASUVORK5CYII="));
        fbloadimage picture = new GameObject("Row").AddComponent<fbloadimage>();
        picture.loadimage(new Uri(file).AbsoluteUri);
        Host.Step(0.02f);

        UITexture texture = picture.GetComponent<UITexture>();
        Assert.Equal(3, texture.mainTexture.width);
        Assert.Equal(2, texture.mainTexture.height);
        Assert.Equal(55, texture.width);
    }

    [Fact]
    public void TheCustomGuiListsTheTutorialSection()
    {
        Game.Start();
        StringWriter screen = new StringWriter();
        TextWriter console = Console.Out;
        // Console output goes to a StringWriter only around the command, so the one line it prints
        // can be compared.
        Console.SetOut(screen);
        Program.Run("gui");
        Console.SetOut(console);

        Assert.Equal("KGFCustomGUITutorial: Custom GUI Tutorial, icon none", screen.ToString().Trim());
    }
}
