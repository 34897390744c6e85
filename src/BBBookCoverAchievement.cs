/*
 * On start, grants the achievement whose image name the config key supplies.
 */
using UnityEngine;

public class BBBookCoverAchievement : MonoBehaviour {

	void Start () {
		string aName = BBConfigManager.instance.stringForKey("coverImageAchievement");
		BBAchievementController.instance.gainAchievementWithImage(aName);
	}
}
