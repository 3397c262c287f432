/*
 * Missions run one after another: each frame, once no object tagged "Mission" remains and fewer
 * than MaxnumberMiss have run, the current numbered mission component is removed and the next one
 * added.
 */
using System;
using UnityEngine;

[Serializable]
public class Mission:MonoBehaviour
{
public GameObject PeaplePrefab;
public Transform[] animationPrefabs;
public GameObject MissionPoint;
[NonSerialized]
public static GameObject MissPoint;
[NonSerialized]
public static GameObject MissPeaple;
public int MaxnumberMiss;
[NonSerialized]
public static int MissNumber=0;
    public virtual void Start(){
	}   
	 
    public virtual void Update()
	{
		GameObject[] missions = GameObject.FindGameObjectsWithTag("Mission");

		if(missions.Length==0 && MissNumber<MaxnumberMiss)
		{
			if(gameObject.GetComponent("Mission"+MissNumber))//  destoroy each mission
		            Destroy(gameObject.GetComponent("Mission"+MissNumber));
		                
			// MissNumber is static, so it is shared by all instances; starting from 0, the first
			// component added is Mission1.
			MissNumber++;
			gameObject.AddComponent("Mission"+MissNumber);
		}
	}

	public virtual void Main()
	{
		MissPoint=MissionPoint;
		MissPeaple=PeaplePrefab;
	}
}
