/*
 * Integration tests for the session flow: pausing, the singleton managers, and where and how often
 * shrimps and mines spawn from the current settings. They also check recalibrating from the camera
 * and the session timer. Each test starts from a fresh scene through Play.Session, changes
 * AppManager fields directly, advances frames with SceneRunner, then asserts on AppManager state
 * or on the spawned clones. Rounds turns frames into a list of spawn ends so the tests can check
 * ordering across rounds.
 */
using System.Collections.Generic;
using System.Linq;
using LorreNix.Parameters;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run of the program: the persistent objects and the session, as the example joins them.</summary>
static class Play
{
    /// <summary>
    /// A session starts paused, so by default one Jump press and one more frame unpause it; pass
    /// false to keep it paused.
    /// </summary>
    public static void Session(bool unpause = true)
    {
        SceneRunner.Reset();
        // Persistent objects are built before the session so the session finds the managers
        // already present.
        Scenes.BuildPersistent();
        Scenes.BuildSession();
        SceneRunner.Step();
        if (!unpause) return;
        Input.Press("Jump");
        SceneRunner.Step();
    }

    /// <summary>
    /// Compares with a distance tolerance of 1e-3, because float maths in moves and rotations
    /// rarely hits exact values.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    /// <summary>The player moves a panel's slider.</summary>
    public static void Slide(SliderBlock block, float value) => block.GetComponent<Slider>().value = value;
}

public class SessionTests
{
    [Fact]
    public void JumpTogglesPauseAndTheStopButton()
    {
        // The session opens paused, with time frozen at scale 0.
        Play.Session(unpause: false);
        Assert.True(AppManager.Instance.IsPaused);
        Assert.Equal(0f, Time.timeScale);

        Input.Press("Jump");
        SceneRunner.Step();
        Assert.False(AppManager.Instance.IsPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Scenes.Panel.Button_stop.activeSelf);

        Input.Press("Jump");
        SceneRunner.Step();
        Assert.True(AppManager.Instance.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Scenes.Panel.Button_stop.activeSelf);

        // Calling PauseApp directly while paused clears the flag but leaves the time scale at 0,
        // which is what these asserts pin down.
        AppManager.Instance.PauseApp();
        Assert.False(AppManager.Instance.IsPaused);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ASecondAppManagerPausesTheFirstAndASecondOfEitherRemovesItself()
    {
        Play.Session();
        AppManager first = AppManager.Instance;
        VarsHub hub = VarsHub.Instance;
        var appCopy = new GameObject("AppManager");
        appCopy.AddComponent<AppManager>();
        var hubCopy = new GameObject("VarsHub");
        hubCopy.AddComponent<VarsHub>();
        // Adding a second AppManager pauses the first at once, before any frame runs.
        Assert.True(first.IsPaused);
        Assert.Equal(0f, Time.timeScale);

        // One frame later both copies are gone and the original instances are still the
        // singletons.
        SceneRunner.Step();
        Assert.True(appCopy == null);
        Assert.True(hubCopy == null);
        Assert.Same(first, AppManager.Instance);
        Assert.Same(hub, VarsHub.Instance);
    }

    [Fact]
    public void UnpausedSpawnerPlacesShrimpsAndAnAlignedOneIsEarned()
    {
        Play.Session(unpause: false);
        // With diagonal and horizontal moves off, only the top and bottom ends are used, as the
        // next assert checks.
        AppManager.Instance.Diagonal = AppManager.Instance.Horizontal = false;
        SceneRunner.Step();
        Assert.Empty(SceneRunner.Find("Shrimp(Clone)"));

        Input.Press("Jump");
        SceneRunner.Step();
        var first = Assert.Single(SceneRunner.Find("Shrimp(Clone)")).transform.position;
        Assert.Contains(first, new[] { Scenes.Spawner.spawnerTop.transform.position, Scenes.Spawner.spawnerBottom.transform.position });
        // Over nine seconds exactly one shrimp is earned and one failed.
        SceneRunner.Run(9f);

        Assert.Equal(1, AppManager.Instance.Earned);
        Assert.Equal(1, AppManager.Instance.Failed);
    }

    [Fact]
    public void SpawnIntervalFollowsSpeed()
    {
        Play.Session(unpause: false);
        // Each pair is a speed and the spawn interval it must produce, e.g. speed 5 gives one
        // second between spawns and speed 6 gives half a second.
        foreach (var (speed, interval) in new[] { (2f, 2f), (3f, 1.5f), (5f, 1f), (6f, 0.5f) })
        {
            AppManager.Instance.Speed = speed;
            SceneRunner.Step();
            Assert.Equal(interval, AppManager.Instance.TimeBetweenSpawns);
        }
    }

    [Fact]
    public void SpawnPointsFollowTheSettingsAndKRecalibratesFromTheCamera()
    {
        Play.Session(unpause: false);
        AppManager app = AppManager.Instance;
        app.BowHeight = 0.2f;
        app.DistanceRight = 0.3f;
        app.DistanceLeft = 0.25f;
        SceneRunner.Step();
        float top = app.PlayerHeight;
        // The top point sits at the player height; bottom, right and left sit BowHeight below it,
        // and right and left are also offset sideways by DistanceRight and by minus DistanceLeft.
        Play.Near(new Vector3(0f, top, 0f), Scenes.Spawner.spawnerTop.transform.localPosition);
        Play.Near(new Vector3(0f, top - 0.2f, 0f), Scenes.Spawner.spawnerBottom.transform.localPosition);
        Play.Near(new Vector3(0.3f, top - 0.2f, 0f), Scenes.Spawner.spawnerRight.transform.localPosition);
        Play.Near(new Vector3(-0.25f, top - 0.2f, 0f), Scenes.Spawner.spawnerLeft.transform.localPosition);

        // A negative bow height puts the bottom and side points above the top one, here at top +
        // 0.1.
        app.BowHeight = -0.1f;
        SceneRunner.Step();
        Play.Near(new Vector3(0f, top + 0.1f, 0f), Scenes.Spawner.spawnerBottom.transform.localPosition);
        Play.Near(new Vector3(-0.25f, top + 0.1f, 0f), Scenes.Spawner.spawnerLeft.transform.localPosition);

        Scenes.Head.transform.position = new Vector3(0f, 1.5f, 0f);
        // K recalibrates from the head: at a head height of 1.5 the asserted results are an actual
        // height of 1.5, a player height of 1.465 and an upper body of 0.6, and the top spawner
        // follows the new player height.
        Input.Press(KeyCode.K);
        SceneRunner.Step();
        Assert.Equal(1.5f, app.ActualPlayerHeight, 3);
        Assert.Equal(1.465f, app.PlayerHeight, 3);
        Assert.Equal(0.6f, app.UpperBodyLength, 3);
        Assert.Equal(1.465f, Scenes.Spawner.spawnerTop.transform.localPosition.y, 3);
    }

    [Fact]
    public void VerticalAndHorizontalUseTheBottomHorizontalsAndNoMoveMeansAll()
    {
        Play.Session();
        // Speed 6 gives a half-second interval, so ten seconds yield enough rounds to check
        // alternation.
        AppManager.Instance.Speed = 6f;
        AppManager.Instance.Diagonal = false;
        var ends = Rounds(10f).Select(r => r.shrimp).ToList();
        Assert.True(ends.Count >= 15);
        for (int i = 1; i < ends.Count; i++)
            Assert.True((ends[i - 1] == "SpawnerBottom") != (ends[i] == "SpawnerBottom"), string.Join(" ", ends));

        AppManager.Instance.Horizontal = AppManager.Instance.Vertical = false;
        // With neither horizontal nor vertical moves enabled, shrimps still spawn, at least eight
        // in five seconds.
        Assert.True(Rounds(5f).Count(r => r.shrimp != null) >= 8);
    }

    [Fact]
    public void MinesSpawnAwayFromTheLastAndCurrentEnds()
    {
        Play.Session();
        AppManager.Instance.Speed = 6f;
        AppManager.Instance.MalusProbability = 0f;
        Assert.All(Rounds(3f), r => Assert.Null(r.mine));

        AppManager.Instance.MalusProbability = 100f;
        var rounds = Rounds(10f);
        Assert.True(rounds.Count >= 15);
        // Starts at 1 because each round is compared with the one before it; the mine must avoid
        // both the current shrimp end and the previous one.
        for (int i = 1; i < rounds.Count; i++)
        {
            Assert.NotNull(rounds[i].mine);
            Assert.NotEqual(rounds[i].shrimp, rounds[i].mine);
            Assert.NotEqual(rounds[i - 1].shrimp, rounds[i].mine);
        }
    }

    [Fact]
    public void ATimedSessionCountsDownAndQuitsAnUntimedOneCountsUp()
    {
        Play.Session();
        // An untimed session counts its timer up and leaves Duration at its value of 15.
        SceneRunner.Run(2f);
        Assert.Equal(2f, AppManager.Instance.Timer, 1);
        Assert.Equal(15f, AppManager.Instance.Duration);

        AppManager.Instance.IsTimed = true;
        AppManager.Instance.Duration = 1f;
        // A timed session counts Duration down and quits once it runs out.
        SceneRunner.Run(0.5f);
        Assert.Equal(0.5f, AppManager.Instance.Duration, 1);
        Assert.False(SceneRunner.HasQuit);
        SceneRunner.Run(1f);
        Assert.True(SceneRunner.HasQuit);
    }

    /// <summary>Each round's spawn ends of the shrimp and of the mine, as the frames go.</summary>
    static List<(string shrimp, string mine)> Rounds(float seconds)
    {
        // Clones that exist before the call are marked as seen, so only clones spawned during
        // these frames are counted.
        var seen = new HashSet<GameObject>(SceneRunner.Find("Shrimp(Clone)").Concat(SceneRunner.Find("SeaMine(Clone)")));
        var rounds = new List<(string, string)>();
        GameObject[] ends = { Scenes.Spawner.spawnerTop, Scenes.Spawner.spawnerBottom, Scenes.Spawner.spawnerRight, Scenes.Spawner.spawnerLeft };
        // Each new clone is matched to the spawn end within 1e-4 of it. SingleOrDefault gives null
        // when nothing new appeared and throws if two clones of one kind appear in a single frame.
        string New(string name) => SceneRunner.Find(name).Where(seen.Add)
            .Select(clone => ends.Single(end => Vector3.Distance(end.transform.position, clone.transform.position) < 1e-4f).name).SingleOrDefault();
        // Runs sixty steps per requested second, e.g. 600 steps for 10f; frames with no new clone
        // add no round.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            SceneRunner.Step();
            string shrimp = New("Shrimp(Clone)"), mine = New("SeaMine(Clone)");
            if (shrimp != null || mine != null) rounds.Add((shrimp, mine));
        }
        return rounds;
    }
}
