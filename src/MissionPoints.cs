/*
 * Indexes this object's child transforms as mission points, looked up by the number in each name
 * or by the PointType word in each name. InitPoints rebuilds the serialized list and both
 * dictionaries from the children; the indexers call it on first use. Print and Rename are editor
 * helpers: Rename writes names as "(key) Word", which is the form Point's constructor and the key
 * regex read back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class MissionPoints : MonoBehaviour
{
    [System.Serializable]
    public class Point
    {
        public string key;
        public Transform t_point;
        public PointType Type;

        public Point(string newKey, Transform new_t_point)
        {
            key = newKey;
            t_point = new_t_point;
            // The type is the second space-separated word of the name: "(3) Farm" parses as Farm.
            // A name with no space throws IndexOutOfRangeException, and a word that is no
            // PointType member makes Enum.Parse throw.
            Type = (PointType)System.Enum.Parse(typeof(PointType), t_point.name.Split(new char[] { ' ' })[1]);
        }
    }

    static MissionPoints _instance;
    public static MissionPoints instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MissionPoints)) as MissionPoints;
            }

            return _instance;
        }
    }

    public List<Point>          points;

    Dictionary<string, Transform> Points;
    Dictionary<PointType, Transform> PointsFromType;

    [ContextMenu("InitPoints")]
    public void InitPoints()
    {
        if (points == null)
        {
            points = new List<Point>();
        }
        else
        {
            points.Clear();
        }
        Points = new Dictionary<string, Transform>();
        PointsFromType = new Dictionary<PointType, Transform>();

        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // The key is the first run of digits: "(12) Farm" gives "12".
            var key = Regex.Match(child.name, @"[0-9]+").Value;
            var point = new Point(key , child);
            points.Add(point);
            // Dictionary.Add throws on a repeated key or type, so each number and each PointType
            // may appear on only one child, and a throw leaves the dictionaries partly filled.
            Points.Add(key, child);
            PointsFromType.Add(point.Type, point.t_point);
        }
    }

    [ContextMenu("Print")]
    public void Print()
    {
        InitPoints();
        string msg = string.Empty;
        foreach (var item in Points)
        {
            string line = string.Empty;
            line += item.Key + ",";
            // Drops words such as "(3)", capitalizes the first letter of each remaining word and
            // joins them: "(3) old_farm" logs "3,OldFarm". An empty word from two separators in a
            // row makes str[0] throw.
            var words = item.Value.name.Split(new char[] { ' ', '_', '-' });
            foreach (var word in words)
            {
                var str = word;
                if (Regex.Match(str, @"\([0-9]+\)").Success)
                    continue;
                str = str[0].ToString().ToUpper() + str.Remove(0, 1);
                line +=  str;
            }
            line += System.Environment.NewLine;
            msg += line;            
        }
        Debug.Log(msg);
    }


    [ContextMenu("Rename")]
    void Rename()
    {
        InitPoints();
        foreach (var item in Points)
        {
            string line = string.Empty;
            // Produces "(3) OldFarm" from "(3) old_farm", keeping the key in front so that
            // InitPoints can read it back.
            line += string.Format("({0}) ", item.Key);
            var words = item.Value.name.Split(new char[] { ' ', '_', '-' });
            foreach (var word in words)
            {
                var str = word;
                if (Regex.Match(str, @"\([0-9]+\)").Success)
                    continue;
                str = str[0].ToString().ToUpper() + str.Remove(0, 1);
                line += str;
            }
            item.Value.name = line;
        }
    }



    public Transform this[string key]
    {
        get
        {
            // Both dictionaries are built together in InitPoints, so checking Points alone is
            // enough; an unknown key returns null.
            if (Points == null)
            {
                InitPoints();
            }
            if (Points.ContainsKey(key))
                return Points[key];
            else
                return null;
        }
    }
    public Transform this[PointType key]
    {
        get
        {
            if (Points == null)
            {
                InitPoints();
            }
            if (PointsFromType.ContainsKey(key))
                return PointsFromType[key];
            else
                return null;
        }
    }

    /// <summary>
    /// Unlike the indexers this does not initialize, so InitPoints or an indexer must run first or
    /// Points is null.
    /// </summary>
    public bool Contains(string key)
    {
        return Points.ContainsKey(key);
    }







}
