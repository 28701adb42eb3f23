/*
 * Loading screen that counts logins in PlayerPrefs and uses the count to show a role's picture and
 * saying, with its voice when role sound is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadingOC : MonoBehaviour {
	public Image gifImage;
	public Text wordsText;

	void Start () {
		int preNum = PlayerPrefs.GetInt ("LoginNum");
		preNum++;
		PlayerPrefs.SetInt ("LoginNum",preNum);
        // Cycles roles 1 to 93; a count of 94 gives 0, which is replaced with 1, and 95 gives 1 as
        // well.
        int currentNum = preNum % 94;
		if (currentNum == 0) {
			currentNum = 1;
		}

		gifImage.sprite = Resources.Load("Images/Role/role" + currentNum + "m", typeof(Sprite)) as Sprite;

		// Before FileC exists only the picture is shown.
		if (FileC.instance != null) {
			Role role = FileC.instance.jsonRoleArr [currentNum];
			wordsText.text = role.saying;

			if (UtilityFunc.BoolValueOfPref ("roleSoundOn")) {
				UtilityFunc.PlayRoleSayingSound (role.ids);
			}
		}
	}
}
