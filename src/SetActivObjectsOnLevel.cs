/*
 * Activates the one mission object that belongs to the current mission on Awake. Editor helpers
 * create numbered empty children and fill MissionObjects from the children.
 */
using UnityEngine;
using System.Collections.Generic;
public class SetActivObjectsOnLevel : MonoBehaviour
{
    public List<GameObject> MissionObjects;
    public int MissionsCount = 45;    
    
	void Awake ()
	{
        // missionLevel is 1-based, so mission 1 uses index 0 and the list needs at least
        // missionLevel entries.
        MissionObjects[PlayerData.missionLevel-1].SetActive(true);
	}

    [ContextMenu("InstatuateMissionsObj")]
    void InstatuateMissionsObj()
    {
        for (int i = 0; i < MissionsCount; i++)
        {
            new GameObject((i+1).ToString()).transform.SetParent(transform);
        }
    }

    [ContextMenu("Init MissionsObj")]
    void initMissionObj()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Appends without clearing, so running this twice lists every child twice.
            MissionObjects.Add(transform.GetChild(i).gameObject);
        }
    }
	


}
