using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracks the three goals in play (indices into AchievementsScript's list). A done goal pays
/// achvReward gold and shows a pop-up; when all three are done the next three come into play.
/// </summary>
public class AchievementHandlerScript : MonoBehaviour {

	public List<int> activeAchvs = new List<int>();

	// Each active goal as {progress, target, text}.
	public List<string> achv1Data = new List<string>();
	public List<string> achv2Data = new List<string>();
	public List<string> achv3Data = new List<string>();

	public GameObject achvPopPrefab;
	public int achvReward = 500;

	private AchievementsScript achvScript;
	private GlobalVarHolderScript gvh;
	private float lastScore;

	// AchievementsScript, before this on the GVH, fills its list in its own Start.
	void Start () {
		achvScript = GetComponent<AchievementsScript>();
		gvh = GetComponent<GlobalVarHolderScript>();
		lastScore = gvh.score;

		for(int i = 0; i < achvScript.AchievementsList.Count; i++) {
			if(PlayerPrefs.GetInt("achvDone" + i) == 1) {
				achvScript.AchievementsList[i].achv[2] = "true";
			}
		}

		string saved = PlayerPrefs.GetString("activeAchvs");
		if(saved == string.Empty) {
			SetActiveSet(0);
		} else {
			activeAchvs.Clear();
			foreach(string index in saved.Split(',')) {
				activeAchvs.Add(int.Parse(index));
			}
			LoadGoals();
		}

		// The GVH lives for the whole run, so this is subscribed once.
		ZombieScript.onZombieDeath += OnZombieDeath;
	}

	// Update is called once per frame
	void Update () {
		List<string>[] data = GoalData();
		// Point goals follow the round's score; it only changes during a round, so the reset at
		// the round's end holds.
		if(gvh.score != lastScore) {
			lastScore = gvh.score;
			for(int i = 0; i < activeAchvs.Count; i++) {
				if(Goal(i)[3] == "Point") {
					data[i][0] = ((int)gvh.score).ToString();
				}
			}
		}

		bool allDone = true;
		for(int i = 0; i < activeAchvs.Count; i++) {
			List<string> achv = Goal(i);
			if(achv[2] != "true" && int.Parse(data[i][0]) >= int.Parse(data[i][1])) {
				CompleteGoal(activeAchvs[i]);
			}
			if(achv[2] != "true") {
				allDone = false;
			}
		}

		if(allDone) {
			// After the last set, the first one comes back.
			int next = activeAchvs[activeAchvs.Count - 1] + 1;
			if(next + 2 >= achvScript.AchievementsList.Count) {
				next = 0;
			}
			SetActiveSet(next);
		}
	}

	/// <summary>
	/// Called by GlobalVarHolderScript.AwardMoney when a round ends.
	/// </summary>
	public void EndRound() {
		List<string>[] data = GoalData();
		for(int i = 0; i < activeAchvs.Count; i++) {
			if(Goal(i)[4].Contains("EndRound")) {
				data[i][0] = "0";
			}
		}
	}

	void OnZombieDeath(GameObject zombie) {
		List<string>[] data = GoalData();
		for(int i = 0; i < activeAchvs.Count; i++) {
			if(Goal(i)[3] == "ZKill") {
				data[i][0] = (int.Parse(data[i][0]) + 1).ToString();
			}
		}
	}

	void CompleteGoal(int index) {
		List<string> achv = achvScript.AchievementsList[index].achv;
		achv[2] = "true";
		PlayerPrefs.SetInt("achvDone" + index, 1);
		print("Achievement done: " + achv[0]);

		GetComponent<UnibillScript>().GiftGold(achvReward);

		if(achvPopPrefab != null) {
			GameObject pop = Instantiate(achvPopPrefab) as GameObject;
			tk2dTextMesh popText = pop.GetComponentInChildren<tk2dTextMesh>();
			if(popText != null) {
				popText.text = achv[0];
			}
		}
	}

	void SetActiveSet(int first) {
		activeAchvs.Clear();
		for(int i = first; i < first + 3; i++) {
			activeAchvs.Add(i);
			achvScript.AchievementsList[i].achv[2] = "false";
			PlayerPrefs.DeleteKey("achvDone" + i);
		}
		PlayerPrefs.SetString("activeAchvs", first + "," + (first + 1) + "," + (first + 2));
		LoadGoals();
	}

	void LoadGoals() {
		List<string>[] data = GoalData();
		for(int i = 0; i < activeAchvs.Count; i++) {
			List<string> achv = Goal(i);
			data[i].Clear();
			data[i].Add("0");
			data[i].Add(achv[1]);
			data[i].Add(achv[0]);
		}
	}

	List<string> Goal(int slot) {
		return achvScript.AchievementsList[activeAchvs[slot]].achv;
	}

	List<string>[] GoalData() {
		return new List<string>[] { achv1Data, achv2Data, achv3Data };
	}
}
