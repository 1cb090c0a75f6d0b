using System.Linq;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PanelTests
{
    static UIManagerMenu Menu()
    {
        SceneRunner.Reset();
        Scenes.BuildPersistent();
        Scenes.BuildMenu();
        SceneRunner.Step();
        return Scenes.Menu;
    }

    [Fact]
    public void TheMenuMirrorsTheSettingsAndItsControlsWriteThem()
    {
        UIManagerMenu menu = Menu();
        AppManager app = AppManager.Instance;
        app.BowHeight = -0.1f;
        app.Horizontal = false;
        app.IsTimed = true;
        SceneRunner.Step();
        Assert.Equal(new[] { -10f, 15f, 15f, 2f, 10f, 100f, 100f, 1.7f, 120f },
            new[] { menu.Slider_bowHeight, menu.Slider_distanceRight, menu.Slider_distanceLeft, menu.Slider_speed, menu.Slider_malusProbability,
                menu.Slider_bonusSize, menu.Slider_netSize, menu.Slider_Height, menu.Slider_sessionDuration }.Select(s => s.GetValue()), new FloatNear());
        Assert.False(menu.Toggle_horizontal[1].isOn);
        Assert.True(menu.Toggle_diagonal[0].isOn && menu.Toggle_vertical[1].isOn && menu.Toggle_timer.isOn);
        Assert.False(menu.TogglesUI[0].activeSelf);
        Assert.True(menu.TogglesUI[1].activeSelf);
        Assert.True(menu.TimeSlider.activeSelf);
        Assert.Equal("1.70 m", Scenes.Height.text);

        Play.Slide(menu.Slider_distanceRight, 20f);
        Play.Slide(menu.Slider_bowHeight, 25f);
        Play.Slide(menu.Slider_speed, 4f);
        Play.Slide(menu.Slider_malusProbability, 30f);
        Play.Slide(menu.Slider_bonusSize, 60f);
        Play.Slide(menu.Slider_netSize, 50f);
        Play.Slide(menu.Slider_sessionDuration, 30f);
        menu.SetDiagonal(false);
        menu.SetTimer(false);
        SceneRunner.Step();
        Assert.Equal(new[] { 0.2f, 0.25f, 4f, 30f, 0.03f, 6f, 0.1f, 30f, 30f },
            new[] { app.DistanceRight, app.BowHeight, app.Speed, app.MalusProbability, app.BonusScaleUnit, app.NetSize, app.AccuracyMargin, app.Duration, app.TimeSetting },
            new FloatNear());
        Assert.Equal(60f, menu.Slider_bonusSize.GetValue(), 3);
        Assert.False(app.Diagonal || menu.Toggle_diagonal[0].isOn);
        Assert.True(menu.TogglesUI[0].activeSelf);
        Assert.False(menu.TimeSlider.activeSelf);
    }

    [Fact]
    public void TheDisclaimerShowsOnlyForAPositiveAmplitudeBelowTheMargin()
    {
        UIManagerMenu menu = Menu();
        AppManager app = AppManager.Instance;
        app.DistanceRight = 0.05f;
        menu.DisplayDisclaimer();
        Assert.True(menu.Text_disclaimer.activeSelf);

        app.DistanceRight = app.DistanceLeft = 0f;
        app.BowHeight = 0.2f;
        menu.DisplayDisclaimer();
        Assert.False(menu.Text_disclaimer.activeSelf);
    }

    [Fact]
    public void TheSessionPanelWritesTheSettingsAndTheShrimpsTakeTheirSize()
    {
        Play.Session(unpause: false);
        UIManagerScene panel = Scenes.Panel;
        AppManager app = AppManager.Instance;
        Play.Slide(panel.Slider_accuracyMargin, 60f);
        Play.Slide(panel.Slider_bowHeight, -20f);
        Play.Slide(panel.Slider_netSize, 50f);
        panel.SetVertical(false);
        panel.EnteredHeight("1.65");
        Assert.Equal(1.615f, app.PlayerHeight, 3);
        SceneRunner.Step();
        Assert.Equal(new[] { 0.03f, -0.2f, 6f, 0.1f, 1.65f, 1.615f }, new[] { app.BonusScaleUnit, app.BowHeight, app.NetSize, app.AccuracyMargin, app.ActualPlayerHeight, app.PlayerHeight }, new FloatNear());
        Assert.Equal(60f, panel.Slider_accuracyMargin.GetValue(), 3);
        Assert.True(panel.TogglesUI[1].activeSelf);
        Assert.False(app.Vertical || panel.Toggle_vertical[0].isOn);

        Input.Press("Jump");
        SceneRunner.Step();
        Play.Near(Vector3.one * 0.03f, SceneRunner.Find("Shrimp(Clone)")[0].transform.localScale);
    }

    [Fact]
    public void ATypedHeightReadsADotOrACommaAndCalibrateReadsTheHeadset()
    {
        UIManagerMenu menu = Menu();
        AppManager app = AppManager.Instance;
        menu.EnteredHeight("1.75");
        Assert.Equal(1.75f, app.ActualPlayerHeight);
        Assert.Equal("1,75", menu.Input_height.text);
        menu.EnteredHeight("1,8 m");
        Assert.Equal(1.765f, app.PlayerHeight, 3);
        SceneRunner.Step();
        Assert.Equal(1.8f, app.ActualPlayerHeight);
        Assert.Equal(1.765f, app.PlayerHeight, 3);

        Scenes.Head.transform.position = new Vector3(0f, 1.6f, 0f);
        menu.Calibrate();
        Assert.Equal("", menu.Input_height.text);
        Assert.Equal(new[] { 1.6f, 1.565f, 0.64f }, new[] { app.ActualPlayerHeight, app.PlayerHeight, app.UpperBodyLength }, new FloatNear());

        menu.SetHeight(1.9f);
        Assert.Equal(1.865f, app.PlayerHeight, 3);
    }

    [Fact]
    public void AnEmptyOrBadTypedHeightLeavesItUnchanged()
    {
        UIManagerMenu menu = Menu();
        foreach (string input in new[] { "", "abc", "1,7,5" })
        {
            menu.EnteredHeight(input);
            Assert.Equal(1.7f, AppManager.Instance.ActualPlayerHeight);
        }
    }

    [Fact]
    public void ASliderBlockHoldsItsValueInItsRange()
    {
        Play.Session(unpause: false);
        var speed = Scenes.Panel.Slider_speed;
        speed.SetValue(20f);
        Assert.Equal(8f, speed.GetValue());
        Assert.Equal(8f, AppManager.Instance.Speed);
        speed.SetSliderValue(3f);
        Assert.Equal(3f, speed.GetValue());
        Assert.Equal(8f, AppManager.Instance.Speed);
        speed.SetMaxPercentageValue(500f);
        speed.SetMinPercentageValue(200f);
        Assert.Equal(new[] { 2f, 5f }, new[] { speed.GetMinValue(), speed.GetMaxValue() });
    }

    [Fact]
    public void AnOffsetSliderFillsFromItsOffsetAndReanchorsWhenItOrTheRangeMoves()
    {
        Play.Session(unpause: false);
        OffsetSliderBlock bow = Scenes.Panel.Slider_bowHeight;
        bow.SetSliderValue(-15f);
        Assert.True(bow.leftFill.gameObject.activeSelf && !bow.rightFill.gameObject.activeSelf);
        Assert.Equal(0.25f, bow.leftFill.anchorMin.x, 3);
        bow.SetValue(15f);
        Assert.True(bow.rightFill.gameObject.activeSelf && !bow.leftFill.gameObject.activeSelf);
        Assert.Equal(0.75f, bow.rightFill.anchorMax.x, 3);

        bow.offsetValue = 50f;
        Assert.Equal(30f, bow.offsetValue);
        Assert.Equal(1f, bow.leftFill.anchorMax.x, 3);
        Assert.True(bow.leftFill.gameObject.activeSelf);
        bow.SetMaxValue(90f);
        Assert.Equal(0.5f, bow.leftFill.anchorMax.x, 3);
        Assert.Equal(0.5f, bow.rightFill.anchorMin.x, 3);
    }
}

/// <summary>Floats equal to three decimals.</summary>
class FloatNear : System.Collections.Generic.IEqualityComparer<float>
{
    public bool Equals(float a, float b) => System.Math.Abs(a - b) < 1e-3f;

    public int GetHashCode(float value) => 0;
}
