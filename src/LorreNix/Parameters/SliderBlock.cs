using UnityEngine;
using UnityEngine.UI;

namespace LorreNix.Parameters
{
    /// <summary>
    /// Block of a settings panel around one slider. SetValue lets the slider's listeners hear the
    /// change; SetSliderValue only moves it. Percentages are turned into values by / 100.
    /// </summary>
    public class SliderBlock : MonoBehaviour
    {
        [SerializeField]
        protected Slider slider;

        public virtual float GetValue()
        {
            return slider.value;
        }

        public virtual float GetMinValue()
        {
            return slider.minValue;
        }

        public virtual float GetMaxValue()
        {
            return slider.maxValue;
        }

        public virtual void SetValue(float value)
        {
            slider.value = value;
        }

        public virtual void SetSliderValue(float value)
        {
            slider.SetValueWithoutNotify(value);
        }

        public virtual void SetMinValue(float value)
        {
            slider.minValue = value;
        }

        public virtual void SetMaxValue(float value)
        {
            slider.maxValue = value;
        }

        public virtual void SetMinPercentageValue(float value)
        {
            slider.minValue = value / 100;
        }

        public virtual void SetMaxPercentageValue(float value)
        {
            slider.maxValue = value / 100;
        }
    }
}
