/*
 * A serializable named group of missions with its own Completed and ShowTarget flags.
 */
using System.Collections.Generic;
[System.Serializable]
public class MissionGroup
{
	public string Name;
	public int Id;
	public bool Completed;
	public bool ShowTarget;
	public List<Mission> Missions;
}
