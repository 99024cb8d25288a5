/*
 * Xunit tests that build a visualizer as the example does, with minimum fill 0.1, maximum fill 1
 * and discreteness 10, pass one batch of samples to UseData and compare the columns' fills. A fill
 * f stands for the snapped value (f - 0.1) / 0.9, so 0.91 means 0.9 and 0.1 means 0.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrueVisualizerTests
{
    // The block cache is static: each test uses a sample length of its own.
    static float[] Fills(int columns, params float[] samples)
    {
        var visualizer = new GameObject().AddComponent<TrueVisualizer>();
        visualizer.minColumnFill = 0.1f;
        visualizer.maxColumnFill = 1;
        visualizer.discreteness = 10;
        var images = new Image[columns];
        for (int i = 0; i < columns; i++)
        {
            var column = new GameObject();
            column.transform.SetParent(visualizer.transform);
            images[i] = column.AddComponent<Image>();
            column.AddComponent<VisualizerColumn>();
        }
        visualizer.MainThreadInit();
        visualizer.UseData(samples);
        // Rounding to two places lets a float result such as 0.1 + 0.9 × 0.5 equal the literal
        // 0.55f, since Assert.Equal compares floats exactly.
        return images.Select(image => MathF.Round(image.fillAmount, 2)).ToArray();
    }

    [Fact]
    public void EachColumnShowsTheLoudestSampleOfItsBlock()
    {
        Assert.Equal(new[] { 0.55f, 0.91f, 0.55f }, Fills(3, 0.1f, -0.5f, 0.2f, 0.9f, 0.47f, 0.3f));
    }

    [Fact]
    public void TheLastColumnShowsTheLoudestOfTheRest()
    {
        Assert.Equal(new[] { 0.55f, 0.91f, 0.82f }, Fills(3, 0.1f, -0.5f, 0.2f, 0.9f, 0, 0.02f, 0.3f, -0.8f));
    }

    [Fact]
    public void EmptyBlocksShowMinColumnFill()
    {
        Assert.Equal(new[] { 0.1f, 0.1f, 0.1f, 0.73f }, Fills(4, 0.5f, -0.7f));
    }

    [Fact]
    public void OneColumnShowsAllSamplesAfterMoreColumnsUsedTheirLength()
    {
        Fills(2, 0.1f, -0.5f, 0.2f);
        Assert.Equal(new[] { 0.55f }, Fills(1, 0.1f, -0.5f, 0.2f));
    }
}
