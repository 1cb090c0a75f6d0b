using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpawnTests
{
    [Fact]
    public void UnpausedSpawnerPlacesShrimpsAndAnAlignedOneIsEarned()
    {
        SceneRunner.Reset();
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        Node("AppManager", scene).AddComponent<AppManager>();
        var hub = Node("VarsHub", scene).AddComponent<VarsHub>();
        hub.Camera = Node("Camera", scene, new Vector3(0f, 1.7f, 0f)).transform;
        hub.Avatar = Node("Net", scene, new Vector3(0f, 1.665f, 1.4f));
        var prefabs = Node("Prefabs", scene);
        prefabs.SetActive(false);
        var shrimp = Node("Shrimp", prefabs);
        shrimp.AddComponent<Bonus>();
        var behaviour = shrimp.AddComponent<BonusBehaviour>();
        SceneRunner.Set(behaviour, "animator", shrimp.AddComponent<Animator>());
        SceneRunner.Set(behaviour, "childGameObject", Node("Body", shrimp).transform);
        var spawner = Node("Spawner", scene, new Vector3(0f, 0f, 15f)).AddComponent<Spawner>();
        spawner.bonus = shrimp;
        spawner.spawnerTop = Node("SpawnerTop", spawner.gameObject);
        spawner.spawnerBottom = Node("SpawnerBottom", spawner.gameObject);
        spawner.spawnerRight = Node("SpawnerRight", spawner.gameObject);
        spawner.spawnerLeft = Node("SpawnerLeft", spawner.gameObject);
        scene.SetActive(true);
        AppManager.Instance.Diagonal = AppManager.Instance.Horizontal = false;
        AppManager.Instance.PlayerHeight = 1.665f;

        SceneRunner.Step();
        Assert.Empty(SceneRunner.Find("Shrimp(Clone)"));
        AppManager.Instance.IsPaused = false;
        Time.timeScale = 1f;
        SceneRunner.Step();
        var first = Assert.Single(SceneRunner.Find("Shrimp(Clone)")).transform.position;
        Assert.Contains(first, new[] { spawner.spawnerTop.transform.position, spawner.spawnerBottom.transform.position });
        SceneRunner.Run(9f);

        Assert.Equal(1, AppManager.Instance.Earned);
        Assert.Equal(1, AppManager.Instance.Failed);
    }

    static GameObject Node(string name, GameObject parent, Vector3 position = default)
    {
        var node = new GameObject(name);
        node.transform.SetParent(parent.transform, false);
        node.transform.localPosition = position;
        return node;
    }
}
