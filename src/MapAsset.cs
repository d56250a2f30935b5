/*
 * ScriptableObject holding an integer grid as a list Hang of Child entries, each with a list Lie;
 * TEST appends one entry per inner list, copying its values in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapAsset : ScriptableObject
{
    public List<Child> Hang = new List<Child>();
    public void TEST(List<List<int>> SS)
    {
        for (int i = 0; i < SS.Count; i++)
        {
            Hang.Add(new Child());

            for (int j =0;j< SS[i].Count;j++)
            {
                Hang[i].Lie.Add(SS[i][j]);
            }
        }

    }
    /// <summary>
    /// Serializable so Unity saves each Lie list inside the asset.
    /// </summary>
    [System.Serializable]
    public class Child
    {
        public List<int> Lie = new List<int>();
    }

    [System.Serializable]
    public class MapData
    {

    }

}
