using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    static Color NetColor => Scenes.Net.GetComponent<Renderer>().material.GetColor("_Color");

    [Fact]
    public void ACatchCountsAndTurnsTheNetGreenAMissRedThenBothBackToYellow()
    {
        Play.Session();
        Vector3 net = Scenes.Net.transform.position;
        Object.Instantiate(Scenes.Shrimp, new Vector3(net.x, net.y + 0.05f, 2f), Quaternion.identity);
        SceneRunner.Run(0.35f);
        Assert.Equal(1, AppManager.Instance.Earned);
        Assert.Equal(1, AppManager.Instance.TotalAll);
        Assert.Equal(Color.green, NetColor);
        Assert.True(Scenes.Net.GetComponent<AudioSource>().isPlaying);
        SceneRunner.Run(0.35f);
        Assert.Equal(Color.yellow, NetColor);

        Object.Instantiate(Scenes.Shrimp, new Vector3(net.x + 0.07f, net.y, 2f), Quaternion.identity);
        SceneRunner.Run(0.35f);
        Assert.Equal(1, AppManager.Instance.Failed);
        Assert.Equal(1, AppManager.Instance.Earned);
        Assert.Equal(Color.red, NetColor);
        Assert.True(Scenes.Net.GetComponent<Player>().audioFail.GetComponent<AudioSource>().isPlaying);
        SceneRunner.Run(0.35f);
        Assert.Equal(Color.yellow, NetColor);
    }

    [Fact]
    public void AMineHitCountsOneMistakeExplodesPushesAndDissolves()
    {
        Play.Session();
        AppManager.Instance.TotalAll = 5;
        Vector3 net = Scenes.Net.transform.position;
        var fish = Object.Instantiate(Scenes.Fish, net + new Vector3(2f, 0f, 0f), Quaternion.identity);
        var mine = Object.Instantiate(Scenes.Mine, net + new Vector3(0f, 0f, 0.5f), Quaternion.identity);
        ParticleSystem particles = mine.GetComponent<SeaMine>().particules[0];
        SceneRunner.Step();
        Assert.True(mine.GetComponent<Light>().enabled);

        SceneRunner.Run(0.3f);
        Assert.Equal(1, AppManager.Instance.Mistakes);
        Assert.Equal(3, AppManager.Instance.TotalAll);
        Assert.True(SceneRunner.Find("AudioExplosion")[0].GetComponent<AudioSource>().isPlaying);
        Assert.False(AppManager.Instance.PlayExplosion);
        Assert.Null(particles.transform.parent);
        Assert.True(particles.isPlaying);
        Assert.True(fish.GetComponent<Rigidbody>().velocity.x > 0f);

        SceneRunner.Run(0.1f);
        Assert.True(mine.transform.GetChild(0).GetComponent<Renderer>().material.GetFloat("_DissolveAmount") > 0f);
        Assert.Equal(1, AppManager.Instance.Mistakes);
        SceneRunner.Run(0.1f);
        Assert.True(mine == null);
    }

    [Fact]
    public void AMineHitTakesTotalAllFromOneToZeroAndLeavesZeroAndAMissedMineIsDark()
    {
        Play.Session();
        Vector3 net = Scenes.Net.transform.position;
        foreach (var (before, after) in new[] { (1, 0), (0, 0) })
        {
            AppManager.Instance.TotalAll = before;
            Object.Instantiate(Scenes.Mine, net + new Vector3(0f, 0f, 0.5f), Quaternion.identity);
            SceneRunner.Run(0.3f);
            Assert.Equal(after, AppManager.Instance.TotalAll);
        }

        var aside = Object.Instantiate(Scenes.Mine, net + new Vector3(0.2f, 0f, 0.5f), Quaternion.identity);
        SceneRunner.Run(0.3f);
        Assert.False(aside.GetComponent<Light>().enabled);
        Assert.Equal(2, AppManager.Instance.Mistakes);
    }

    [Fact]
    public void TheNetFollowsTheHeadBelowItAtItsOwnDepthScaledByNetSize()
    {
        Play.Session();
        Scenes.Head.transform.position = new Vector3(0.2f, 1.6f, 0.1f);
        AppManager.Instance.NetSize = 6f;
        SceneRunner.Step();
        Play.Near(new Vector3(0.2f, 1.565f, 1.4f), Scenes.Net.transform.position);
        Play.Near(new Vector3(6f, 6f, 4.2f), Scenes.Net.transform.localScale);
    }

    [Fact]
    public void TheHudShowsTheCountsScoreTimerAndHeight()
    {
        Play.Session(unpause: false);
        AppManager.Instance.Earned = 3;
        AppManager.Instance.Failed = 1;
        AppManager.Instance.Mistakes = 2;
        SceneRunner.Step();
        Assert.Equal(75f, AppManager.Instance.ScorePercent);
        Assert.Equal(new[] { "3", "1", "2", "75", "0", "1.70 m", "3/4" },
            new[] { Scenes.Caught.text, Scenes.Missed.text, Scenes.Mistakes.text, Scenes.Score.text, Scenes.Timer.text, Scenes.Height.text, Scenes.ScoreText.text });

        AppManager.Instance.IsTimed = true;
        SceneRunner.Step();
        Assert.Equal("15", Scenes.Timer.text);
    }
}
