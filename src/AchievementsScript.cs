/*
 * Holds a fixed table of nine achievements, filled in Start as lists of five strings: the text
 * shown, a target number kept as text, a "false" flag, a stat tag ("Point" or "ZKill") and
 * comma-separated event tags. AchvListDisplay reads entries by index from AchievementsList, so
 * Start must run before it does.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsScript : MonoBehaviour {
	public List<AchvList> AchievementsList = new List<AchvList>();
	
	// Use this for initialization
	void Start() {
		// Indexes 0 to 8 below must exist before they are assigned, or the assignments throw.
		for (int i=0;i<9;i++) {
			AchievementsList.Add (new AchvList());
		}

		AchievementsList[0].achv = new List<string>{"Score Over 750 Points.", "750", "false", "Point", "EndRound"};
		AchievementsList[1].achv = new List<string>{"Kill 15 Zombies.", "15", "false", "ZKill", "EndRound"};
		AchievementsList[2].achv = new List<string>{"Kill 3 Zombies Without Missing.", "3", "false", "ZKill", "EndRound,Miss"};
		
		AchievementsList[3].achv = new List<string>{"Score Over 1250 Points.", "1250", "false", "Point", "EndRound"};
		AchievementsList[4].achv = new List<string>{"Kill 12 Zombies.", "12", "false", "ZKill", "EndRound"};
		AchievementsList[5].achv = new List<string>{"Kill 5 Zombies Without Missing.", "5", "false", "ZKill", "EndRound,Miss"};

		AchievementsList[6].achv = new List<string>{"Score Over 550 Points.", "550", "false", "Point", "EndRound"};
		AchievementsList[7].achv = new List<string>{"Kill 25 Zombies.", "25", "false", "ZKill", "EndRound"};
		AchievementsList[8].achv = new List<string>{"Kill 2 Zombies Without Missing.", "2", "false", "ZKill", "EndRound,Miss"};
	}
	
	// Update is called once per frame
	void Update() {
	
	}
	
	public class AchvList {
		public List<string> achv;
	}
}
