using System;
using UnityEngine;
using UnityEngine.UI;

public class VisualizerColumn : MonoBehaviour
{
    private Func<float> minFill;
    private Func<float> maxFill;
    private Func<int> discreteness;

    public void Init(Func<float> minFill, Func<float> maxFill, Func<int> discreteness)
    {
        this.minFill = minFill;
        this.maxFill = maxFill;
        this.discreteness = discreteness;
    }

    // The value is snapped to the nearest step of 1 / discreteness where discreteness is above 0.
    public void DisplayDataValue(float value)
    {
        var steps = discreteness();
        if (steps > 0)
            value = Mathf.Round(value * steps) / steps;
        GetComponent<Image>().fillAmount = Mathf.Lerp(minFill(), maxFill(), value);
    }
}
