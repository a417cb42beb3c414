/*
 * Eases a healthbar strip's width toward a target fraction of the width it had in Awake. SetValue
 * clamps the target and lets Update animate toward it until close enough. SetValueHard sets the
 * width at once and stops any easing. The strip's image is hidden whenever the value drops below
 * 0.01.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHealthbar : MonoBehaviour
{
    public RectTransform healthbarStrip;
    public float smoothTime = 0.3f;

    public float value = 1;
    public float targetValue = 1;

    /// <summary>
    /// Easing stops within this distance of targetValue, leaving value slightly off target.
    /// </summary>
    public float percistence = 0.01f;

    /// <summary>
    /// Velocity SmoothDamp carries between frames.
    /// </summary>
    float smoothDamp;
    Vector2 startSizeDelta;

    bool calculate;

    void Awake() 
    {
       // Full-health size that every resize scales.
       startSizeDelta =  healthbarStrip.sizeDelta;
    }

    private void Update() 
    {
        if(calculate)
        {

            if(Mathf.Abs(targetValue - value) < percistence)
            {
                calculate = false;
            } else
            {
                // add a time multiplier to slow it down relative to fps
                value = Mathf.SmoothDamp(value, targetValue, ref smoothDamp, smoothTime * Time.deltaTime);         

                // Width is the starting width times value, so 0.5 gives half width, as in SetValueHard.
                healthbarStrip.sizeDelta = new Vector2(startSizeDelta.x * value, startSizeDelta.y);

                healthbarStrip.GetComponent<Image>().enabled = value >= 0.01f;
            } 
        }
    }

    public void SetValueHard(float _value)
    {
        calculate = false;
        value = _value;
        healthbarStrip.sizeDelta = new Vector2(startSizeDelta.x * value, startSizeDelta.y);
        healthbarStrip.GetComponent<Image>().enabled = value >= 0.01f;
    }

    public void SetValue(float _value)
    {
        // Example: 1.4 becomes 1 and -0.2 becomes 0.
        targetValue = Mathf.Clamp01(_value);
        calculate = true;
    }
}
