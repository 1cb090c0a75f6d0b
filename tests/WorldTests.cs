/*
 * Integration tests for the world around the session: recentering the VR rig, fish that swim and
 * get destroyed, and visual effects and scene settings. They also cover the editor gizmos drawn by
 * the spawners and routes, and small library helpers for height clamping, matrices, events and
 * attributes. Each test builds a scene, drives frames with SceneRunner and asserts on transforms,
 * render settings or the recorded Gizmos.drawn list.
 */
using System;
using System.IO;
using System.Linq;
using LIV.SDK.Unity;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valve.VR;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
    [Fact]
    public void RecenterTurnsAndMovesTheRigSoTheHeadFacesForwardOverItsOrigin()
    {
        Play.Session(unpause: false);
        // The same check runs for the C key, joystick button 7 and a direct Recenter call.
        foreach (Action recenter in new Action[] { () => Input.Press(KeyCode.C), () => Input.Press("joystick button 7"), () => ResetView.instance.Recenter() })
        {
            Scenes.Head.transform.localPosition = new Vector3(0.3f, 1.6f, 0.2f);
            Scenes.Head.transform.localRotation = Quaternion.Euler(0f, 40f, 0f);
            recenter();
            SceneRunner.Step();
            // After recentering, the head keeps its 1.6 height but stands over the origin and
            // faces forward, whatever its earlier offset and 40° yaw were.
            Play.Near(new Vector3(0f, 1.6f, 0f), Scenes.Head.transform.position);
            Play.Near(Vector3.forward, Scenes.Head.transform.forward);
        }
    }

    [Fact]
    public void ResetViewWithoutItsTransformsLogsAnError()
    {
        SceneRunner.Reset();
        new GameObject("ResetView").AddComponent<ResetView>();
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // The console is redirected so the error written during the frame can be read back, and
        // restored before asserting.
        Console.SetOut(log);
        SceneRunner.Step();
        Console.SetOut(console);
        Assert.Contains("Error: SteamVR objects not found!", log.ToString());
    }

    [Fact]
    public void FishComeAndGoAndTheDestroyerRemovesWhatEntersIt()
    {
        Play.Session();
        var fish = Assert.Single(SceneRunner.Find("Fish(Clone)"));
        Vector3 start = fish.transform.position;
        Assert.Contains(start, SceneRunner.Find("FishSpawner")[0].GetComponent<FishSpawner>().fishGO.Select(p => p.transform.position));
        SceneRunner.Run(1f);
        // In one second the fish moves one unit toward negative z.
        Play.Near(start - Vector3.forward, fish.transform.position);
        // After about twenty seconds in all the fish is gone; another appears within the next ten.
        SceneRunner.Run(19.1f);
        Assert.True(fish == null);
        Assert.Empty(SceneRunner.Find("Fish(Clone)"));
        SceneRunner.Run(10f);
        Assert.Single(SceneRunner.Find("Fish(Clone)"));

        // A fish placed at this point is removed within one frame.
        var stray = Object.Instantiate(Scenes.Fish, new Vector3(0f, 1.7f, -2f), Quaternion.identity);
        SceneRunner.Step();
        Assert.True(stray == null);
    }

    [Fact]
    public void EffectsDriftFadeAndSetTheScene()
    {
        Play.Session();
        // These settings are set to other values first, so the asserts show that the session's
        // effects reset them.
        SteamVR_Camera.sceneResolutionScale = 0.5f;
        SteamVR.settings.pauseGameWhenDashboardVisible = true;
        var text = new GameObject("FloatingText").AddComponent<FloatingText>();
        var shrimp = Object.Instantiate(Scenes.Shrimp, new Vector3(0f, 0f, 30f), Quaternion.identity);
        shrimp.GetComponent<Animator>().SetTrigger("FadeDist");
        SceneRunner.Run(0.25f);
        // Within a quarter second the FadeDist trigger halves the shrimp's scale and the floating
        // text drifts half a unit toward negative z.
        Play.Near(Vector3.one * 0.5f, shrimp.transform.localScale);
        Play.Near(new Vector3(0f, 0f, -0.5f), text.transform.position);
        Assert.Equal(1f, SteamVR_Camera.sceneResolutionScale);
        Assert.False(SteamVR.settings.pauseGameWhenDashboardVisible);
        Assert.Equal(DepthTextureMode.Depth, Scenes.Head.GetComponent<Camera>().depthTextureMode);
        Assert.Equal(new Color(0.22f, 0.65f, 0.77f, 0.5f), RenderSettings.fogColor);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        SceneRunner.Run(1.1f);
        // The floating text destroys itself within about 1.35 seconds of being created.
        Assert.True(text == null);
    }

    [Fact]
    public void TheEditorDrawsRoutesMovesAndFishPoints()
    {
        Play.Session(unpause: false);
        Gizmos.drawn.Clear();
        Scenes.Spawner.gameObject.SendMessage("OnDrawGizmos");
        // The spawner draws exactly five lines: two blue, two red, then one black.
        Assert.Equal(new[] { Color.blue, Color.blue, Color.red, Color.red, Color.black }, Gizmos.drawn.Where(d => d.shape == "line").Select(d => d.color));
        Gizmos.drawn.Clear();
        SceneRunner.Find("FishSpawner")[0].SendMessage("OnDrawGizmos");
        Assert.Equal(2, Gizmos.drawn.Count(d => d.shape == "sphere" && d.color.Equals(Color.yellow)));

        Gizmos.drawn.Clear();
        var route = new GameObject("Route").AddComponent<Route>();
        var points = new[] { Vector3.zero, Vector3.up, Vector3.one, Vector3.right * 2f }.Select(p => new GameObject("Point") { transform = { position = p } }.transform).ToArray();
        SceneRunner.Set(route, "controlPoints", points);
        route.gameObject.SendMessage("OnDrawGizmos");
        var spheres = Gizmos.drawn.Where(d => d.shape == "sphere").ToList();
        // Four control points give 34 sampled spheres. The eleventh matches the cubic Bézier of
        // the four points at t = 0.3, e.g. x = 3·0.7·0.09·1 + 0.3³·2 = 0.243.
        Assert.Equal(34, spheres.Count);
        Play.Near(Vector3.zero, spheres[0].from);
        Play.Near(new Vector3(0.243f, 0.63f, 0.189f), spheres[10].from);
        // Lines join the first point to the second and the third to the fourth.
        Assert.Equal(new[] { (Vector3.zero, Vector3.up), (Vector3.one, Vector3.right * 2f) }, Gizmos.drawn.Where(d => d.shape == "line").Select(d => (d.from, d.to)));
    }

    [Fact]
    public void LibraryCallsClampTheHeightReadMatricesAndCallListeners()
    {
        // UserHeight is clamped to the range 0 to 2.5.
        Variables.Instance.UserHeight = 3.1f;
        Assert.Equal(2.5f, Variables.Instance.UserHeight);
        Variables.Instance.UserHeight = -1f;
        Assert.Equal(0f, Variables.Instance.UserHeight);
        Variables.Instance.SessionDuration = 90;
        Assert.Equal(90, Variables.Instance.SessionDuration);

        // The upper 3×3 block is a 90° turn about y, mapping forward to right, and the last column
        // holds the position (1, 2, 3).
        var turn = new Matrix4x4 { m00 = 0f, m02 = 1f, m11 = 1f, m20 = -1f, m22 = 0f, m03 = 1f, m13 = 2f, m23 = 3f };
        Play.Near(Vector3.right, turn.GetRotation() * Vector3.forward);
        Play.Near(new Vector3(1f, 2f, 3f), turn.GetPosition());

        Color picked = default;
        float hue = 0f;
        var colorChanged = new ColorChangedEvent();
        colorChanged.AddListener(c => picked = c);
        colorChanged.Invoke(Color.red);
        var hsvChanged = new HSVChangedEvent();
        hsvChanged.AddListener((h, s, v) => hue = h);
        hsvChanged.Invoke(0.3f, 1f, 1f);
        Assert.Equal(Color.red, picked);
        Assert.Equal(0.3f, hue);
        Assert.Equal("Net size", new HelpAttribute("Net size").text);
    }
}
