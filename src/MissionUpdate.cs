/*
 * Placeholder component whose Start, Update and Main do nothing.
 */
using System;

[Serializable]
public class MissionUpdate : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
	
	}
	public virtual void Main(){}
}
