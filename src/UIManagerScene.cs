/*
 * Runs the in-game settings panel and session clock. Each frame it redraws sliders and toggles
 * from AppManager, counts the timed session down or the untimed one up, and toggles pause on the
 * Jump button. Setters write control values back to AppManager with the same unit conversions
 * RefreshUI reverses. PauseGame changes Time.timeScale and IsPaused together, which freezes both
 * this countdown and the Spawner loop. When the countdown passes zero, QuitManager is asked to
 * quit.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using LorreNix.Parameters;
using LorreNix.SpineVR;
using UnityEngine;
using UnityEngine.UI;

public class UIManagerScene : MonoBehaviour
{
    [Header("Amplitudes")]
    public SliderBlock Slider_distanceRight;
    public SliderBlock Slider_distanceLeft;
    /// <summary>
    /// Takes the same value times 100 as the plain sliders.
    /// </summary>
    public OffsetSliderBlock Slider_bowHeight;

    [Header("Advanced settings")]
    public SliderBlock Slider_speed;
    public SliderBlock Slider_malusProbability;
    /// <summary>
    /// RefreshUI feeds this slider from BonusScaleUnit, on the same 0.05-to-100 mapping as
    /// SetShrimpSize.
    /// </summary>
    public SliderBlock Slider_accuracyMargin;
    public SliderBlock Slider_netSize;
    public SliderBlock Slider_Height;

    public Toggle[] Toggle_diagonal;
    public Toggle[] Toggle_horizontal;
    public Toggle[] Toggle_vertical;

    public InputField Input_height;

    /// <summary>
    /// Its Quit is called once the timed session runs out.
    /// </summary>
    public QuitManager quitManager;

    public GameObject Text_disclaimer, Button_stop;
    public GameObject[] TogglesUI;

    // Start is called before the first frame update
    void Start()
    {
        RefreshUI();
    }

    // Update is called once per frame
    void Update()
    {
        RefreshUI();

        if (AppManager.Instance.IsTimed)
        {
            // Time.deltaTime is zero while PauseGame holds timeScale at 0, so the countdown stops
            // during a pause.
            AppManager.Instance.Duration -= Time.deltaTime;
            // For example, Duration 0.01 minus a 0.02 s frame goes below zero and triggers Quit.
            if(AppManager.Instance.Duration < 0f)
            {
                quitManager.Quit();
            }
        }
        else
        {
            // Untimed sessions count elapsed time instead.
            AppManager.Instance.Timer += Time.deltaTime;
        }

        // Fires when the button is released, so holding it toggles only once.
        if (Input.GetButtonUp("Jump"))
        {
            PauseGame();

            // The stop button shows only while playing, and it may be left unassigned.
            if (Button_stop != null) Button_stop.SetActive(!AppManager.Instance.IsPaused);
        }
    }

    /// <summary>
    /// Rafraichit la valeur des sliders dans l'UI
    /// </summary>
    private void RefreshUI()
    {
        Slider_distanceRight.SetSliderValue(AppManager.Instance.DistanceRight * 100);
        Slider_distanceLeft.SetSliderValue(AppManager.Instance.DistanceLeft * 100);
        Slider_bowHeight.SetSliderValue(AppManager.Instance.BowHeight * 100);
        Slider_Height.SetValue(AppManager.Instance.ActualPlayerHeight);
        Slider_speed.SetValue(AppManager.Instance.Speed);
        Slider_malusProbability.SetValue(AppManager.Instance.MalusProbability);
        Slider_accuracyMargin.SetSliderValue(AppManager.Instance.BonusScaleUnit / 0.05f * 100);
        Slider_netSize.SetSliderValue(AppManager.Instance.NetSize / 12f * 100);

        // Each toggle array needs at least two entries.
        for (int i = 0; i < 2; i++) {
            Toggle_diagonal[i].isOn = AppManager.Instance.Diagonal;
            Toggle_horizontal[i].isOn = AppManager.Instance.Horizontal;
            Toggle_vertical[i].isOn = AppManager.Instance.Vertical;
        }

        //active le bon orb en fonction de la bowHeight
        if (AppManager.Instance.BowHeight < 0)
        {
            TogglesUI[0].SetActive(false);
            TogglesUI[1].SetActive(true);
        }
        else
        {
            TogglesUI[0].SetActive(true);
            TogglesUI[1].SetActive(false);
        }
    }

    #region Additional Settings
    public void SetDistanceRight(float value)
    {
        AppManager.Instance.DistanceRight = value / 100;
    }
    public void SetDistanceLeft(float value)
    {
        AppManager.Instance.DistanceLeft = value / 100;
    }
    public void SetBowHeight(float value)
    {
        // The sign matters: RefreshUI picks a TogglesUI entry by it and Spawner places the points
        // by it.
        AppManager.Instance.BowHeight = value / 100;
    }
    public void SetSpeed(float value)
    {
        AppManager.Instance.Speed = value;
    }
    public void SetMalusProbability(float value)
    {
        AppManager.Instance.MalusProbability = value;
    }
    public void SetShrimpSize(float value)
    {
        AppManager.Instance.BonusScaleUnit = value / 100 * 0.05f;
    }
    public void SetNetSize(float value)
    {
        AppManager.Instance.NetSize = (value / 100) * 12;
        // For example, 25 gives NetSize 3 and AccuracyMargin 0.05.
        AppManager.Instance.AccuracyMargin = (value / 100) * 0.2f;
    }
    public void SetDiagonal(bool value)
    {
        AppManager.Instance.Diagonal = value;
    }
    public void SetHorizontal(bool value)
    {
        AppManager.Instance.Horizontal = value;
    }
    public void SetVertical(bool value)
    {
        AppManager.Instance.Vertical = value;
    }

    public void Calibrate()
    {
        // Clears the typed height before taking the headset height from the main camera.
        Input_height.text = "";

        AppManager.Instance.ActualPlayerHeight = Camera.main.transform.position.y;
        AppManager.Instance.PlayerHeight = Camera.main.transform.position.y - AppManager.Instance.ViewOffset;
        // Calibration alone sets upper body length, at 40%: 1.6 gives 0.64.
        AppManager.Instance.UpperBodyLength = AppManager.Instance.ActualPlayerHeight * 0.4f;

        SetHeight(AppManager.Instance.ActualPlayerHeight);
    }

    public void SetHeight(float value)
    {
        AppManager.Instance.ActualPlayerHeight = value;
        // PlayerHeight always sits ViewOffset below the entered height.
        AppManager.Instance.PlayerHeight = AppManager.Instance.ActualPlayerHeight - AppManager.Instance.ViewOffset;
    }

    /// <summary>
    /// Affiche le disclaimer si accuracy des amplitudes est bas
    /// </summary>
    public void DisplayDisclaimer()
    {
        // Zero or negative amplitudes never trigger the warning; only a positive value smaller
        // than AccuracyMargin does.
        if ((AppManager.Instance.DistanceRight > 0f && AppManager.Instance.DistanceRight < AppManager.Instance.AccuracyMargin)
            || (AppManager.Instance.DistanceLeft > 0f && AppManager.Instance.DistanceLeft < AppManager.Instance.AccuracyMargin)
            || (AppManager.Instance.BowHeight > 0f && AppManager.Instance.BowHeight < AppManager.Instance.AccuracyMargin))
        {
            Text_disclaimer.SetActive(true);
        } else
        {
            Text_disclaimer.SetActive(false) ;
        }
    }

    public void EnteredHeight(string input)
    {
        //garde que les chiffres
        Regex rgx = new Regex("[^0-9,]?");
        // Dots become commas before filtering, and the parse reads ',' as the decimal separator.
        // Bad input leaves the height unchanged.
        input = input.Replace('.', ',');
        // Each match covers at most one character, but every position is visited, so all
        // characters other than digits and commas are removed.
        input = rgx.Replace(input, "");
        Input_height.text = input;

        // Uses ',' as the decimal separator, so "1,75" gives 1.75.
        if(float.TryParse(input, NumberStyles.Float, new NumberFormatInfo { NumberDecimalSeparator = "," }, out float result))
        {
            SetHeight(result);
        }
    }

    /// <summary>
    /// Both the Spawner coroutine's pause wait and its scaled WaitForSeconds react to this toggle.
    /// </summary>
    public void PauseGame()
    {
        if (AppManager.Instance.IsPaused)
        {
            Time.timeScale = 1;
            AppManager.Instance.IsPaused = false;
        } else
        {
            Time.timeScale = 0;
            AppManager.Instance.IsPaused = true;
        }
    }
    #endregion
}
