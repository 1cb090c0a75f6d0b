/*
 * Slider that fills outward from an offset point rather than from its minimum. A value below the
 * offset shows leftFill spanning from the value up to the offset; a value above it shows rightFill
 * from the offset up to the value. RecomputeOffsetPercentage pins the inner edges of both fills at
 * the offset's normalised position. Changes to the value, range or offset all end in
 * UpdateColorFromValue, which moves the outer edge.
 */
using UnityEngine;
using LorreNix.Parameters;

public class OffsetSliderBlock : SliderBlock
{
    [SerializeField]
    private float _offsetValue = 0;

    private float _offsetPercentage = 0;

    public RectTransform leftFill;

    public RectTransform rightFill;

    public float offsetValue
    {
        get
        {
            return this._offsetValue;
        }
        set
        {
            // Clamped to the current range, so the offset stays within the slider's span.
            this._offsetValue = Mathf.Clamp(value, GetMinValue(), GetMaxValue());
            RecomputeOffsetPercentage();
        }
    }

    // Use this for initialization
    private void Start()
    {
        UpdateColorFromValue(this.GetValue());
    }

    public override void SetSliderValue(float value)
    {
        this.UpdateColorFromValue(value);
        base.SetSliderValue(value);
    }

    public virtual void UpdateColorFromValue(float value)
    {
        if (value < offsetValue)
        {
            rightFill.gameObject.SetActive(false);
            // Normalised value: with range 0 to 10 and value 2 this is 0.2, so leftFill runs from
            // 0.2 up to the offset edge.
            var valueLT = Mathf.InverseLerp(GetMinValue(), GetMaxValue(), value);
            this.leftFill.anchorMin = new Vector2(valueLT, this.leftFill.anchorMin.y);
        }
        else if (value > offsetValue)
        {
            leftFill.gameObject.SetActive(false);
            var valueLT = Mathf.InverseLerp(GetMinValue(), GetMaxValue(), value);
            this.rightFill.anchorMax = new Vector2(valueLT, this.rightFill.anchorMax.y);
        }
        else
        {
            leftFill.gameObject.SetActive(false);
            rightFill.gameObject.SetActive(false);
        }

        // These two lines settle which fill is shown; neither is shown when the value equals the
        // offset.
        leftFill.gameObject.SetActive(value < offsetValue);
        rightFill.gameObject.SetActive(value > offsetValue);
    }

    public override void SetValue(float value)
    {
        this.UpdateColorFromValue(value);
        base.SetValue(value);
    }

    public override void SetMinValue(float value)
    {
        base.SetMinValue(value);
        this.RecomputeOffsetPercentage();
    }

    public override void SetMaxValue(float value)
    {
        base.SetMaxValue(value);
        this.RecomputeOffsetPercentage();
    }

    public override void SetMinPercentageValue(float value)
    {
        base.SetMinPercentageValue(value);
        this.RecomputeOffsetPercentage();
    }

    public override void SetMaxPercentageValue(float value)
    {
        base.SetMaxPercentageValue(value);
        this.RecomputeOffsetPercentage();
    }

    protected virtual void RecomputeOffsetPercentage()
    {
        // With range 0 to 10 and offset 5 this gives 0.5, the shared inner edge of both fills.
        this._offsetPercentage = Mathf.InverseLerp(GetMinValue(), GetMaxValue(), this._offsetValue);
        this.leftFill.anchorMax = new Vector2(this._offsetPercentage, this.leftFill.anchorMax.y);
        this.rightFill.anchorMin = new Vector2(this._offsetPercentage, this.rightFill.anchorMin.y);
        // Redraws with the current value because the inner edges have moved.
        this.UpdateColorFromValue(this.GetValue());
    }

    //Each time we change something in the inspector we want to deal with the offset percentage.
    void OnValidate()
    {
        // Inspector edits can arrive before the fills are assigned, and RecomputeOffsetPercentage
        // dereferences both fills.
        if (leftFill == null || rightFill == null)
        {
            return;
        }

        //Update offset percentage
        _offsetValue = Mathf.Clamp(_offsetValue, GetMinValue(),
            GetMaxValue());
        RecomputeOffsetPercentage();
    }
}
