/*
 * Indexes its child transforms by the first run of digits in each child's name and lets a scene
 * object be moved onto one of them. The dictionary is built lazily on first use by the indexer or
 * SetToPoint, or from the Init context menu. SetToPoint places GO at the point keyed by Point.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class MissionaPoints : MonoBehaviour
{
    public Dictionary<string,Transform> Points;
    public List<Transform> points;
    public GameObject GO;
    public string Point = "1";
    /// <summary>
    /// Found once with FindObjectOfType and then cached in _instance.
    /// </summary>
    public static MissionaPoints instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MissionaPoints>();
            }
            return _instance;

        }
    }
    public static MissionaPoints _instance = null;
    [ContextMenu("Init")]
    void Init()
    {
        Points = new Dictionary<string, Transform>();
        points = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // For example, a child named "Point12" gets the key "12". Two children with the same
            // digits make Add throw.
            string key = Regex.Match(child.name, "[0-9]+").Value;
            Points.Add(key, child);
            points.Add(child);
        }
    }

    [ContextMenu("Set tO point ")]
    public void SetToPoint()
    {
        if (Points == null)
        {
            Init();
        }
        if (GO)
        {
            GO.transform.position = this [Point].position;
        }
    }



    void PrintDict()
    {
        string str = string.Empty;
        foreach (var item in Points)
        {
            str += string.Format("[{0}] = {1} \n", item.Key, item.Value);
        }
        Debug.Log(str);
    }

   public Transform this [string Key]
    {
        get
        {
            if (Points == null)
            {
                Init();
            }
            if (Points.ContainsKey(Key))
            {
                return Points[Key];
            }
            return null;
        }
    }
}
