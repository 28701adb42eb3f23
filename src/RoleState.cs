using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One role on the fight's field: its fight values, and its view (portrait, name, hp, mp, states
/// and the choose outline). Hp, Mp, Shield, Druging and Sleeping show on the role as they change.
/// </summary>
public class RoleState : MonoBehaviour {

	public Image portraitImg;
	public Text nameText;
	public Text hpText;
	public Text mpText;
	public Image chooseOutline;
	public Transform stateView;

	public int ids;
	public int standPosition;
	public RoleType type;
	public int sex;
	public int group;
	public int[] skillList;

	public int originHP;
	public int originMp;
	public int originAttack;
	public int originDefend;
	public int attack;
	public int defend;
	public int avoid;
	public int hitOk;
	public int drugOut;
	public int useDrug;
	public int luck;
	public int blood;
	public int rebound;

	public int reduceAttackedHP;		//减伤百分比
	public int drugHP;					//每次中毒掉血

	int hp;
	int mp;
	int shield;
	int druging;
	int sleeping;

	public int Hp {
		get { return hp; }
		set {
			hp = value;
			hpText.text = hp + "/" + originHP;
		}
	}

	public int Mp {
		get { return mp; }
		set {
			mp = value;
			mpText.text = mp + "/" + originMp;
		}
	}

	public int Shield {
		get { return shield; }
		set {
			shield = value;
			AddState (AddStateType.AddStateTypeShield, shield);
		}
	}

	public int Druging {
		get { return druging; }
		set {
			druging = value;
			AddState (AddStateType.AddStateTypeDrug, druging);
		}
	}

	public int Sleeping {
		get { return sleeping; }
		set {
			sleeping = value;
			AddState (AddStateType.AddStateTypeSleep, sleeping);
		}
	}

	/// <summary>
	/// Portrait and name as the companions screen shows them; -1 is the player.
	/// </summary>
	public void InitView (int roleID) {
		ShowRole (portraitImg, nameText, roleID);
		chooseOutline.gameObject.SetActive (false);
	}

	public static void ShowRole (Image portraitImg, Text nameText, int roleID) {
		if (roleID == -1) {
			portraitImg.sprite = Resources.Load ("Images/Born/born" + PlayerPrefs.GetInt ("playerborn") + "sex" + PlayerPrefs.GetInt ("playersex"), typeof(Sprite)) as Sprite;
			nameText.text = PlayerPrefs.GetString ("playername");
		} else {
			portraitImg.sprite = Resources.Load ("Images/Role/role" + roleID + "m", typeof(Sprite)) as Sprite;
			Role role = FileC.instance.jsonRoleArr [roleID];
			nameText.text = role.ids == 5 ? PlayerPrefs.GetString ("playerxiaobainame") : role.name;
		}
	}

	/// <summary>
	/// Shows the state's icon under stateView with its count; a count of 0 or less hides it.
	/// </summary>
	public void AddState (AddStateType stateType, int count) {
		Transform stateTrans = stateView.Find (stateType.ToString ());
		stateTrans.gameObject.SetActive (count > 0);
		stateTrans.Find ("Num").GetComponent<Text> ().text = count.ToString ();
	}

	/// <summary>
	/// Ends every added state, good or bad, and brings attack and defend back to their origin.
	/// </summary>
	public void ClearAllState () {
		shield = 0;
		druging = 0;
		sleeping = 0;
		reduceAttackedHP = 0;
		attack = originAttack;
		defend = originDefend;
		foreach (AddStateType stateType in System.Enum.GetValues (typeof(AddStateType))) {
			AddState (stateType, 0);
		}
	}

	public void ShowChooseOutline () {
		chooseOutline.gameObject.SetActive (true);
	}
}
