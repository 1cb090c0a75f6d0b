using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run of the program: the persistent objects and the session, as the example joins them.</summary>
static class Play
{
    public static void Session(bool unpause = true)
    {
        SceneRunner.Reset();
        Scenes.BuildPersistent();
        Scenes.BuildSession();
        SceneRunner.Step();
        if (!unpause) return;
        Input.Press("Jump");
        SceneRunner.Step();
    }
}

public class SpawnTests
{
    [Fact]
    public void UnpausedSpawnerPlacesShrimpsAndAnAlignedOneIsEarned()
    {
        Play.Session(unpause: false);
        AppManager.Instance.Diagonal = AppManager.Instance.Horizontal = false;
        SceneRunner.Step();
        Assert.Empty(SceneRunner.Find("Shrimp(Clone)"));

        Input.Press("Jump");
        SceneRunner.Step();
        var first = Assert.Single(SceneRunner.Find("Shrimp(Clone)")).transform.position;
        Assert.Contains(first, new[] { Scenes.Spawner.spawnerTop.transform.position, Scenes.Spawner.spawnerBottom.transform.position });
        SceneRunner.Run(9f);

        Assert.Equal(1, AppManager.Instance.Earned);
        Assert.Equal(1, AppManager.Instance.Failed);
    }
}
