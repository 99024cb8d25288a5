// Does the engine's part: makes the scene and feeds the visualizer as a script would.
// Usage: dotnet run example/example.cs COLUMNS SAMPLES...
#:project ../src/TrueVisualizer.csproj
using UnityEngine;
using UnityEngine.UI;

var visualizer = new GameObject().AddComponent<TrueVisualizer>();
visualizer.minColumnFill = 0.1f;
visualizer.maxColumnFill = 1;
visualizer.discreteness = 10;
var images = new Image[int.Parse(args[0])];
for (int i = 0; i < images.Length; i++)
{
    var column = new GameObject();
    column.transform.SetParent(visualizer.transform);
    images[i] = column.AddComponent<Image>();
    column.AddComponent<VisualizerColumn>();
}
TrueVisualizer.Instance.MainThreadInit();
TrueVisualizer.Instance.UseData(args.Skip(1).Select(float.Parse).ToArray());
foreach (var image in images)
    Console.WriteLine(image.fillAmount);
