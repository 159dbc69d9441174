/*
 * Plays the game through the console host's text commands and frame steps, then checks positions,
 * sprite names, GUI boxes and printed lines. Tests that start without Host.Load(1) work on the
 * menu; the rest load the game. At 1280 × 720 one pixel is 0.01 unit and pixel (640, 360) is the
 * world origin, so pixel (x, y) maps to ((x - 640) × 0.01, (y - 360) × 0.01).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game.
public class JobTests : Play
{
    [Fact]
    public void CameraFitsTheTargetAndBarsANarrowWindow()
    {
        CameraSetup setup = Get<CameraSetup>("camera");
        // At 1280 × 720 the view is 7.2 units high, half of which is 3.6, so 100 pixels make a
        // unit and the 16:9 window has no bars.
        Assert.Equal(3.6f, Camera.main.orthographicSize, 4);
        Assert.Equal(12.8f, setup.GetScreenSizeInUnits().x, 3);
        Assert.Equal(7.2f, setup.GetScreenSizeInUnits().y, 3);
        Assert.True(setup.IsInGameView(new Vector2(640, 10)));

        // A 4:3 window keeps the 12.8-unit width, so 1024 pixels give 80 per unit and the view
        // grows to 768 / 80 = 9.6 units.
        Program.Open(1024, 768);
        setup = Get<CameraSetup>("camera");
        Assert.Equal(4.8f, Camera.main.orthographicSize, 4);
        Assert.Equal(1280f, setup.GetScreenSize().x, 2);
        Assert.Equal(12.8f, setup.GetScreenSizeInUnits().x, 3);
        Assert.Equal(9.6f, setup.GetScreenSizeInUnits().y, 3);
        // The 7.2-unit field leaves 1.2 units (96 pixels) above and below it: row 50 is in the
        // lower bar, row 384 is in play and row 700 is above 672, in the upper bar.
        Assert.False(setup.IsInGameView(new Vector2(512, 50)));
        Assert.True(setup.IsInGameView(new Vector2(512, 384)));
        Assert.False(setup.IsInGameView(new Vector2(512, 700)));
    }

    [Fact]
    public void MenuPlacesItsPartsAnimatesAndFadesIn()
    {
        // Six frames in, the fade is at 0.85 alpha and only the first of the two objects shows.
        Do("wait 0.1");
        Assert.Equal(3.6f, Find("logo").transform.position.y, 3);
        Assert.Equal(-3.5f, Find("copyright").transform.position.y, 3);
        Assert.NotNull(Find("objectsAnimation0"));
        Assert.Null(Find("objectsAnimation1"));
        Assert.Equal(0.85f, GUI.boxes.Single().a, 2);
        // The fade draws with one texture, not a new one each frame.
        Texture2D background = GUI.skin.box.normal.background;

        List<float> heights = new List<float>();
        HashSet<string> sprites = new HashSet<string>();
        // Within a second the hero bobs 0.1 each way about 0.3 and cycles all three sprites, the
        // two objects swap, and the fade passes zero alpha.
        for (int frame = 0; frame < 60; frame++)
        {
            Host.Frame();
            heights.Add(Find("hero").transform.position.y);
            sprites.Add(Get<SpriteRenderer>("hero").sprite.name);
        }
        Assert.Null(Find("objectsAnimation0"));
        Assert.NotNull(Find("objectsAnimation1"));
        Assert.Equal(0.4f, heights.Max(), 2);
        Assert.Equal(0.2f, heights.Min(), 2);
        Assert.Equal(3, sprites.Count);
        Assert.True(GUI.boxes.Single().a < 0);
        Assert.Same(background, GUI.skin.box.normal.background);
    }

    [Fact]
    public void TouchOrClickOnStartLoadsTheGame()
    {
        // Pixel (490, 210) maps to (-1.5, -1.5), the centre of the start box.
        Assert.Equal("LoadLevel 1", Printed("touch 490 210"));
        Assert.NotNull(Find("Hero"));
        Program.Open(1280, 720);
        Assert.Equal("LoadLevel 1", Printed("click 490 210"));
        Assert.NotNull(Find("Hero"));
    }

    [Fact]
    public void MenuLinksOpenTheirAddresses()
    {
        // (790, 210) maps to (1.5, -1.5), the rate box; (540, 80) and (740, 80) map to (-1, -2.8)
        // and (1, -2.8), the link boxes; (100, 600) maps to (-5.4, 2.4), inside no box, so nothing
        // is printed.
        Assert.StartsWith("OpenURL market://details?", Printed("touch 790 210"));
        Assert.Equal("OpenURL http://www.twitter.com/sample_dev_one", Printed("click 540 80"));
        Assert.Equal("OpenURL http://www.twitter.com/sample_dev_two", Printed("click 740 80"));
        Assert.Equal("", Printed("click 100 600"));
    }

    [Fact]
    public void EscapeLeavesTheGameAndQuitsTheMenu()
    {
        Host.Load(1);
        Assert.Equal("LoadLevel 0", Printed("key Escape"));
        Assert.NotNull(Find("logo"));

        // The start ends on Quit: the look after it is never read.
        Console.SetIn(new StringReader("key Escape\nlook\n"));
        // Main with no arguments opens the menu at 1280 × 720 and reads from the replaced console
        // input.
        Assert.Equal("Quit", Printed(() => Program.Main(new string[0])));
    }

    [Fact]
    public void GameSetsUpAndWaitsForTheFirstInput()
    {
        Host.Load(1);
        Do("wait 1");
        // Before the first input the clouds stay 9.6 apart, the hero stays at 0, and three wall
        // pairs stand 7.11 apart.
        Assert.Equal(0, Find("clouds0").transform.position.x);
        Assert.Equal(9.6f, Find("clouds1").transform.position.x);
        float[] walls = Host.scene.Where(o => o.name == "wall").Select(o => MathF.Round(o.transform.position.x, 2)).OrderBy(x => x).ToArray();
        Assert.Equal(new[] { 7.11f, 7.11f, 14.22f, 14.22f, 21.33f, 21.33f }, walls);
        Assert.Single(Host.scene, o => o.name == "enviro");
        Assert.Equal(6.22f, Find("points").transform.position.x, 3);
        Assert.Equal(2.95f, Find("points").transform.position.y, 3);
        Assert.Equal(0, Find("Hero").transform.position.y);
        Assert.True(GUI.boxes.Single().a < 0);
        Texture2D background = GUI.skin.box.normal.background;
        Host.Frame();
        Assert.Same(background, GUI.skin.box.normal.background);

        foreach (string input in new[] { "touch 100 100", "click 100 100", "key Space", "key UpArrow" })
        {
            Host.Load(1);
            Do("wait 0.1");
            Assert.NotNull(Find("Tutorial"));
            Do(input);
            Assert.Null(Find("Tutorial"));
        }

        // Two touches and the click a touch device makes of one, all in one frame.
        Host.Load(1);
        Input.touches.Add(new Touch { phase = TouchPhase.Began });
        Input.touches.Add(new Touch { phase = TouchPhase.Began });
        Input.mouseDown = true;
        Host.Frame();
        Assert.Null(Find("Tutorial"));
    }

    [Fact]
    public void TapsLiftTheHeroAgainstGravityBelowTheTopEdge()
    {
        Host.Load(1);
        // The tap sets an upward speed of 8 units a second, and gravity takes 0.39 off that speed
        // each frame before the move, so the first step is (8 - 0.39) / 60.
        Do("wait 3.2", "key Space");
        Transform hero = Find("Hero").transform;
        List<float> heights = new List<float> { 0 };
        List<float> tilts = new List<float>();
        HashSet<string> sprites = new HashSet<string>();
        for (int frame = 0; frame < 45; frame++)
        {
            heights.Add(hero.position.y);
            tilts.Add(2 * MathF.Atan2(hero.rotation.z, hero.rotation.w) * 180 / MathF.PI);
            sprites.Add(Get<SpriteRenderer>("Hero").sprite.name);
            Host.Frame();
        }
        Assert.Equal((8 - 0.39f) / 60, heights[1], 4);
        Assert.Equal(-0.39f / 60, heights[3] - 2 * heights[2] + heights[1], 4);
        // The speed stays positive for 20 frames, so the peak is (20 × 8 - 0.39 × 210) / 60 =
        // 1.30; the tilt tops out at 14 to 15 degrees and bottoms out at -60 in the dive.
        Assert.Equal(1.3f, heights.Max(), 1);
        Assert.InRange(tilts.Max(), 14, 15);
        Assert.Equal(-60, tilts.Min(), 3);
        Assert.Equal(new[] { "sprites0", "sprites1" }, sprites.OrderBy(s => s));

        foreach (string input in new[] { "touch 100 100", "click 100 100", "key UpArrow" })
        {
            float y = hero.position.y;
            Do(input);
            Assert.Equal((8 - 0.39f) / 60, hero.position.y - y, 4);
            Do("wait 0.5");
        }
        for (int frame = 0; frame < 30; frame++)
        {
            Do("key Space");
            // Even with a tap every frame, the hero stays below 3.6, the top edge of the view.
            Assert.True(hero.position.y < 3.6f);
        }
    }

    [Fact]
    public void WorldScrollsAndRenewsWallsAndBackdrops()
    {
        Host.Load(1);
        Do("key Space");
        Transform cloud = Find("clouds0").transform, wall = Find("wall").transform, enviro = Find("enviro").transform;
        float[] before = { cloud.position.x, wall.position.x, enviro.position.x };
        Host.Frame();
        // The clouds move left 1 unit a second, the walls 2.6 and the backdrop 3.
        Assert.Equal(-1f / 60, cloud.position.x - before[0], 4);
        Assert.Equal(-2.6f / 60, wall.position.x - before[1], 4);
        Assert.Equal(-3f / 60, enviro.position.x - before[2], 4);

        HashSet<GameObject> seen = new HashSet<GameObject>(Host.scene);
        List<float> newWalls = new List<float>();
        List<string> backdrops = new List<string> { enviro.GetComponent<SpriteRenderer>().sprite.name };
        float furthest = 0;
        Fly(() =>
        {
            foreach (GameObject o in Host.scene.Where(seen.Add).ToList())
            {
                if (o.name == "wall")
                {
                    newWalls.Add(o.transform.position.x);
                }
                else
                {
                    backdrops.Add(o.GetComponent<SpriteRenderer>().sprite.name);
                }
            }
            float[] backdropsX = Host.scene.Where(o => o.name == "enviro").Select(o => o.transform.position.x).ToArray();
            Assert.InRange(backdropsX.Length, 1, 2);
            furthest = Math.Min(furthest, backdropsX.Min());
            return newWalls.Count >= 4 && Time.timeSinceLevelLoad > 10;
        });
        Assert.Equal(6, Host.scene.Count(o => o.name == "wall"));
        // New wall pairs appear beyond the right edge at 6.4: the first 3.4 to 3.9 further out,
        // the next 3 to 3.5; both walls of a pair share x, and six walls remain.
        Assert.InRange(newWalls[0], 6.4f + 3.4f, 6.4f + 3.9f);
        Assert.InRange(newWalls[2], 6.4f + 3f, 6.4f + 3.5f);
        Assert.Equal(newWalls[0], newWalls[1]);
        Assert.Equal(newWalls[2], newWalls[3]);
        Assert.True(backdrops.Count >= 3);
        Assert.All(backdrops.Zip(backdrops.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
        // At most two backdrops exist at once, no two in a row share a sprite, and an old backdrop
        // reaches about -10.7, 4.3 past the left edge, before it leaves.
        Assert.InRange(furthest, -6.4f - 4.3f - 0.01f, -6.4f - 4.3f + 0.06f);
        float[] clouds = { Find("clouds0").transform.position.x, Find("clouds1").transform.position.x };
        Assert.True(clouds.Min() > -9.6f);
        Assert.Equal(9.6f, Math.Abs(clouds[0] - clouds[1]), 2);
    }

    [Fact]
    public void EachPassedPairScoresAPointAndTextsFollowTheHero()
    {
        Host.Load(1);
        Do("key Space");
        Transform hero = Find("Hero").transform, text = Find("text").transform;
        SpriteRenderer shown = Get<SpriteRenderer>("text");
        float offset = text.position.y - hero.position.y;
        List<int> shownAt = new List<int>();
        int points = 0, shownFrames = 0;
        bool wasShown = false;
        Fly(() =>
        {
            // Points rise by at most one a frame, and the text keeps its vertical offset from the
            // hero.
            Assert.InRange(Engine.points - points, 0, 1);
            Assert.Equal(offset, text.position.y - hero.position.y, 3);
            if (shown.enabled && !wasShown)
            {
                shownAt.Add(Engine.points);
            }
            shownFrames += shown.enabled ? 1 : 0;
            wasShown = shown.enabled;
            points = Engine.points;
            return points == 7;
        });
        Assert.Equal("7", Get<TextMesh>("points").text);
        Assert.Equal("7", Get<TextMesh>("points2").text);
        // The text shows twice before 7 points, first at 1 and then at 5 or 6, for about 60 frames
        // each time.
        Assert.Equal(1, shownAt[0]);
        Assert.Contains(shownAt[1], new[] { 5, 6 });
        Assert.Equal(2, shownAt.Count);
        Assert.InRange(shownFrames, 2 * 59, 2 * 61);
    }

    [Fact]
    public void TouchingTheLandEndsTheGameWithABounceAFlashAndTheHighScore()
    {
        Fall();
        Transform hero = Find("Hero").transform;
        // The hit frame draws one white flash box, and on the next frame the hero bounces up.
        Assert.Equal(Color.white, GUI.boxes[0]);
        float hit = hero.position.y;
        Host.Frame();
        Assert.True(hero.position.y > hit);
        Do("wait 0.05");
        Assert.Single(GUI.boxes);
        Do("wait 3");
        // After three seconds the hero lies 0.2 to 0.5 above the land, and both scores read 0.
        Assert.InRange(hero.position.y, Find("Land").transform.position.y + 0.2f, Find("Land").transform.position.y + 0.5f);
        Assert.Equal("0", Get<TextMesh>("pts").text);
        Assert.Equal("0", Get<TextMesh>("maxpts").text);

        // The next run reads the score back from the file.
        PlayerPrefs.path = PlayerPrefs.path;
        // Setting path, even to itself, drops the cached values, so GetInt reads the file; -1
        // would mean no score was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("Score", -1));
    }

    [Fact]
    public void PanelComesSettlesAndOffersRetryAndTheMenu()
    {
        Fall();
        float death = Time.timeSinceLevelLoad;
        Transform panel = Find("panel").transform;
        WaitFor(() => Find("black") != null);
        Assert.InRange(Time.timeSinceLevelLoad - death, 0.6f, 0.65f);
        float lowest = panel.position.y;
        WaitFor(() => (lowest = Math.Min(lowest, panel.position.y)) > 0 && Find("retry") != null);
        float settled = Time.timeSinceLevelLoad;
        // The panel comes down from y 6, dips below 1.34 and is back at 1.35 or higher by the time
        // retry shows.
        Assert.True(lowest < 1.34f && panel.position.y >= 1.35f);
        Assert.Equal("begin", Get<SpriteRenderer>("panel").sprite.name);
        WaitFor(() => Get<SpriteRenderer>("panel").sprite.name == "end");
        Assert.InRange(Time.timeSinceLevelLoad - settled, 0.99f, 1.05f);
        WaitFor(() => Find("newhighscore") != null);
        // The sprite turns to end about a second after settling, and the badge appears half a
        // second later.
        Assert.InRange(Time.timeSinceLevelLoad - settled, 1.49f, 1.55f);
        // (520, 240) maps to (-1.2, -1.2), the retry box; (760, 240) below maps to (1.2, -1.2),
        // the ad box, which loads the menu.
        Assert.Equal("LoadLevel 1", Printed("click 520 240"));

        // Later games do not beat the first one's 0, so they show no badge.
        foreach ((string input, string load) in new[] { ("key Space", "LoadLevel 1"), ("key UpArrow", "LoadLevel 1"), ("touch 520 240", "LoadLevel 1"), ("click 760 240", "LoadLevel 0") })
        {
            Fall();
            WaitFor(() => Find("retry") != null);
            Do("wait 2");
            Assert.Null(Find("newhighscore"));
            Assert.Equal(load, Printed(input));
        }
    }
}
