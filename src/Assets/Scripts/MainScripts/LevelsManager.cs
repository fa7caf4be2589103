/*
 * Keeps the cities and missions of the active language. Start loads them and reloads them on each
 * LanguageChanged; ChangeMissionGroup picks a group by id across every city and picks the mission
 * to play in it.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;

public class LevelsManager : MonoBehaviour {
	public Mission ActiveMission;

	private List<City> Cities;
	private MissionGroup ActiveGroup;

	void Start () {
		LanguageManager.Instance.LanguageChanged += LoadLevels;
		LoadLevels ();
	}

	// The active language's levels; the same mission group stays picked.
	private void LoadLevels () {
		Cities = JsonConvert.DeserializeObject<List<City>> (Resources.Load<TextAsset> (LanguageManager.Instance.ActiveLanguage.LevelJsonName).text);
		ChangeMissionGroup (ActiveGroup == null ? Cities [0].MissionGroups [0].Id : ActiveGroup.Id);
	}

	public void ChangeMissionGroup (int id) {
		// First throws when no group in any city has that id.
		ActiveGroup = Cities.SelectMany (city => city.MissionGroups).First (group => group.Id == id);
		// When every mission of the group is completed, the last one is picked.
		ActiveMission = ActiveGroup.Missions.FirstOrDefault (mission => !mission.Completed) ?? ActiveGroup.Missions.Last ();
	}
}
