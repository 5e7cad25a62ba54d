/*
 * Fills on-screen lines with the active achievements. Each child of this object is one line: its
 * first child's text mesh gets the achievement text, and a SelectableChild-tagged child under that
 * gets the reward text. Lines beyond the count of activeAchvs show a placeholder and "Nuffin.".
 */
using UnityEngine;

public class AchvListDisplay : MonoBehaviour {
	public bool updateList;
	public GameObject globalVarHolder;
	public AchievementHandlerScript achvHScript;
	public AchievementsScript achvScript;
	
	// Use this for initialization
	void Start() {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		achvHScript = globalVarHolder.GetComponent<AchievementHandlerScript>();
		achvScript = globalVarHolder.GetComponent<AchievementsScript>();
		updateList = true;
	}
	
	// Update is called once per frame
	void Update() {
		// updateList is set true in Start and never cleared, so every line is rewritten each
		// frame.
		if (updateList) {
			int loopCount = 0;
			foreach (Transform lineHolder in transform) {
				tk2dTextMesh lineDescription = lineHolder.GetChild(0).GetComponent<tk2dTextMesh>();
				lineDescription.text = ("Finish All Three First.");
				if (achvHScript.activeAchvs.Count > loopCount) {
					// activeAchvs holds indexes into AchievementsList, e.g. 4 selects the "Kill 12
					// Zombies." entry.
					int lineActive = achvHScript.activeAchvs[loopCount];
					lineDescription.text = achvScript.AchievementsList[lineActive].achv[0];
					
					foreach (Transform child in lineDescription.transform) {
						if (child.tag == "SelectableChild") {
							tk2dTextMesh lineReward = child.GetComponent<tk2dTextMesh>();
							lineReward.text = ("500g");
							break;
						}
					}
				}
				else {
					foreach (Transform child in lineDescription.transform) {
						if (child.tag == "SelectableChild") {
							tk2dTextMesh lineReward = child.GetComponent<tk2dTextMesh>();
							lineReward.text = ("Nuffin.");
							break;
						}
					}
				}
				
				loopCount += 1;
			}
		}
	}
}
