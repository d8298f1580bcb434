/*
 * Loads the mission list from a CSV text asset, picks the mission for the current level and moves
 * Finish to that mission's point. Task holds one mission's fields and an Info summary string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class TaskController : MonoBehaviour 
{
    public Task CurretTask;
    public List<Task> Tasks;
    public MissionPoints MP;
    public Transform Finish;

    public TextAsset MissionText;


    public void Parse()
    {
        // Without a text asset, Tasks keeps whatever list it already holds.
        if (MissionText == null)
        {
            return;
        }

        var csv = new CSVTool.CSV();
        csv.Parse(MissionText.text);

        // Each column is found by its header cell, and the four columns are read side by side by
        // index, so every column needs at least as many rows as Description.
        var descriptions = csv.GetRowByCell(csv.FindFirst("Description"), true);
        var points = csv.GetRowByCell(csv.FindFirst("Target"), true);
        var timers = csv.GetRowByCell(csv.FindFirst("Timer"), true);
        var rewards = csv.GetRowByCell(csv.FindFirst("Reward"), true);

        Tasks = new List<Task>();

        for (int i = 0; i < descriptions.Count; i++)
        {
            // Tasks are numbered from 1 to match missionLevel.
            Tasks.Add(new Task(descriptions[i].Value, points[i].GetAsEnum<PointType>(), timers[i].AsBool, rewards[i].AsInt, (i + 1).ToString()));
        }
    }

    public void Init()
    {
        // Tasks must be parsed before SetTask indexes them.
        Parse();
        SetTask(PlayerData.missionLevel);

    }

    public void SetTask(int ID)
    {
        // IDs are 1-based; an ID with no task leaves the current task as it is.
        if (ID < 1 || ID - 1 >= Tasks.Count)
        {
            return;
        }
        // The copy carries the ID in Info, such as "[3] ...".
        CurretTask = new Task(Tasks[ID - 1], ID.ToString());
        // The PointType indexer returns null for a type with no child, and reading position from
        // null then throws.
        Finish.position = MP[CurretTask.Point].position;
    }

    void OnDrawGizmos()
    {
        
    }

    [ContextMenu("Test")]
    void Test()
    {
        // Editor check that logs the min.x of ten random Bounds and their smallest value.
        var bounds = new Bounds[10];
        for (int i = 0; i < bounds.Length; i++)
        {
            var v3p = Random.insideUnitSphere;
            var v3s = Random.insideUnitSphere;
            bounds[i] = new Bounds(v3p,v3s);
        }
        var minx = bounds.Select(b => { return b.min.x; }).ToArray();
        var str = string.Empty;
        foreach (var item in minx)
        {
            str += item.ToString() + " ";
        }
        Debug.Log(str);
        Debug.Log(Mathf.Min(minx));
    }
}

[System.Serializable]
public class Task{
    public string Info;

    public string Description;
    public PointType Point;
    public bool  timer;
    public int reward;

    public Task(string Description_, PointType Point_,bool timer_, int reward_, string taskNumber = "")
    {
        // With taskNumber "3" and a Farm point, Info reads "[3] <description> Farm Timer: True
        // Reward_: 100 ".
        taskNumber = string.IsNullOrEmpty(taskNumber) ? string.Empty : string.Format("[{0}] ", taskNumber);
        Info = string.Format("{0}{1} {2} Timer: {3} Reward_: {4} ",taskNumber, Description_, Point_.ToString(), timer_, reward_);

        Description = Description_;
        Point = Point_;
        timer = timer_;
        reward = reward_;
    }

    public Task(Task Other, string taskNumber = "")
    {
        taskNumber = string.IsNullOrEmpty(taskNumber) ? string.Empty : string.Format("[{0}] ", taskNumber);
        Info = string.Format("{0}{1} {2} Timer: {3} Reward_: {4} ", taskNumber, Other.Description, Other.Point.ToString(), Other.timer, Other.reward);
        
        Description = Other.Description;
        Point = Other.Point;
        timer = Other.timer;
        reward = Other.reward;
    }
}
