/*
 * Splits each block of audio samples into one contiguous slice per child column and shows each
 * slice's peak absolute value on that column. MainThreadInit collects the columns and must run
 * before UseData, which otherwise returns without displaying anything. Slice buffers are reused
 * per sample length through a static cache.
 */
using System.Linq;
using UnityEngine;

public class TrueVisualizer : MonoBehaviour
{
    static TrueVisualizer _instance;
    public static TrueVisualizer Instance
    {
        get
        {
            // Looked up lazily on first access; stays null while no instance exists in the scene.
            if (_instance == null)
                _instance = FindObjectOfType<TrueVisualizer>();
            return _instance;
        }
    }

    private VisualizerColumn[] columns;

    public float minColumnFill;
    public float maxColumnFill;

    public int discreteness;

    public void MainThreadInit()
    {
        // One entry per direct child, in transform order, so every direct child must carry a
        // VisualizerColumn for the Init loop below.
        columns = transform.Cast<Transform>().Select(tr => tr.GetComponent<VisualizerColumn>()).ToArray();
        foreach (var col in columns)
            col.Init(() => minColumnFill, () => maxColumnFill, () => discreteness);
    }

    /// <summary>
    /// An empty block, which happens when there are fewer samples than columns, is silence: 0.
    /// </summary>
    static float Filter(System.Collections.Generic.IEnumerable<float> dataUnit)
    {
        // Max(Mathf.Abs) yields the peak magnitude, e.g. {0.2, -0.7} gives 0.7.
        return dataUnit.DefaultIfEmpty().Max(Mathf.Abs);
    }

    public void UseData(float[] audioData)
    {
        // With no columns, or before MainThreadInit, nothing is displayed.
        if (columns == null || columns.Length == 0)
            return;

        // Slice sizes depend on both counts, so the layout is rebuilt when either changes.
        var dataUnits = DataUnitCache.Get(audioData.Length, columns.Length);
        dataUnits.ConsumeData(audioData);
        for (int i = 0;  i < columns.Length; i++)
            columns[i].DisplayDataValue(Filter(dataUnits.DataArray[i])); 
    }

    class DataUnitCache
    {
        /// <summary>
        /// For example, 1024 samples over 10 columns gives nine blocks of 102 and a last block of
        /// 106.
        /// </summary>
        private DataUnitCache(int dataLength, int columnsLength)
        {
            var len = dataLength / columnsLength;
            var remainder = dataLength % columnsLength;
            DataArray = new float[columnsLength][];
            for (int i = 0; i < columnsLength; i++)
                if (remainder == 0 || i < columnsLength - 1)
                    DataArray[i] = new float[len];
                else
                    DataArray[i] = new float[len + remainder];
            Debug.Log("New AudioData Cache of Length = " +  dataLength);
        }

        static System.Collections.Generic.Dictionary<int, DataUnitCache> _cache;

        /// <summary>
        /// Keyed by sample length; an entry with other than columnsLength blocks is made anew.
        /// </summary>
        public static DataUnitCache Get(int dataLength, int columnsLength)
        {
            if (_cache == null)
                _cache = new System.Collections.Generic.Dictionary<int, DataUnitCache>();
            else if (_cache.ContainsKey(dataLength) && _cache[dataLength].DataArray.Length == columnsLength)
                return _cache[dataLength];

            var newCache = new DataUnitCache(dataLength, columnsLength);
            // Removing first drops an entry with a different column count, so Add never meets a
            // duplicate key.
            _cache.Remove(dataLength);
            _cache.Add(dataLength, newCache);
            return newCache;
        }

        public float[][] DataArray { get; }

        public void ConsumeData(float[] audioData)
        {
            // j runs on across slices, so they cover audioData in order, and since their lengths
            // sum to dataLength it never overruns.
            for (int i = 0, j = 0; i < DataArray.Length; i++)
            {
                for (int k = 0; k < DataArray[i].Length; ++k, ++j)
                    DataArray[i][k] = audioData[j];
            }
        }
    }
}
