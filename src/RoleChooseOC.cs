using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button put over a companion when a skill's target is chosen.
/// </summary>
public class RoleChooseOC : MonoBehaviour {
	public Button btn;
}
