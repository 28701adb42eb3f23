/*
 * One credits row: InitView writes a character's name and its voice actor's name into the two text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundRoleNameOC : MonoBehaviour
{
    public Text gameRoleNameText;
    public Text soundRoleNameText;

    public void InitView(string roleName,string CVName)
    {
        gameRoleNameText.text = roleName;
        soundRoleNameText.text = CVName;
    }

}
