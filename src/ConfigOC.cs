/*
 * A settings panel with three on/off switches for background music, game music and role sound,
 * each backed by a stored preference flag, plus buttons that close the panel or open two other
 * panels under "View". Start wires every listener once. Each switch handler reads its flag, writes
 * the negation, then reads it back and picks the sprite from that value, so the picture follows
 * what was stored. Only the background-music switch also acts on audio, playing or stopping
 * FileC.instance.bgMusic straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigOC : MonoBehaviour
{
    public Button bgMusicBtn;
    public Button gameMusicBtn;
    public Button roleSoundBtn;

    public Button developBtn;
    public Button closeBtn;
    public Button rolesBtn;
    public Image bgMusicImg;
    public Image gameMusicImg;
    public Image roleSoundImg;

    void Start()
    {
        closeBtn.onClick.AddListener(() =>
        {
            // Destroying the panel's GameObject also removes the button listeners added below.
            Destroy(gameObject);
        });

        bool bgOn = UtilityFunc.BoolValueOfPref("bgMusicOn");
        bool gameOn = UtilityFunc.BoolValueOfPref("gameMusicOn");
        bool roleOn = UtilityFunc.BoolValueOfPref("roleSoundOn");

        // At startup only the off state changes the sprite; when a flag reads true the Image keeps
        // the sprite it already has, so the on picture comes from the prefab.
        if (!bgOn)
            bgMusicImg.sprite = Resources.Load("Images/Btn/btn_swith_off", typeof(Sprite)) as Sprite;

        if (!gameOn)
            gameMusicImg.sprite = Resources.Load("Images/Btn/btn_swith_off", typeof(Sprite)) as Sprite;

        if (!roleOn)
            roleSoundImg.sprite = Resources.Load("Images/Btn/btn_swith_off", typeof(Sprite)) as Sprite;

        gameMusicBtn.onClick.AddListener(() =>
        {
            // Toggling is read, negate, write. The flag is then read again, and that value, not
            // the negated local, picks the sprite.
            UtilityFunc.SetBoolValueOfPref("gameMusicOn", !UtilityFunc.BoolValueOfPref("gameMusicOn"));
            bool gameMusicOn = UtilityFunc.BoolValueOfPref("gameMusicOn");
            gameMusicImg.sprite = Resources.Load("Images/Btn/" + (gameMusicOn ? "btn_swith_on" : "btn_swith_off"), typeof(Sprite)) as Sprite;
        });

        bgMusicBtn.onClick.AddListener(() =>
        {
            UtilityFunc.SetBoolValueOfPref("bgMusicOn", !UtilityFunc.BoolValueOfPref("bgMusicOn"));
            bool bgMusicOn = UtilityFunc.BoolValueOfPref("bgMusicOn");
            bgMusicImg.sprite = Resources.Load("Images/Btn/" + (bgMusicOn ? "btn_swith_on" : "btn_swith_off"), typeof(Sprite)) as Sprite;
            // Game music and role sound only change their flags here; background music is also
            // started or stopped on the spot.
            if (bgMusicOn)
                FileC.instance.bgMusic.Play();
            else
                FileC.instance.bgMusic.Stop();
        });

        roleSoundBtn.onClick.AddListener(() =>
        {
            Debug.Log("A:key int role sound:" + PlayerPrefs.GetInt("roleSoundOn"));
            UtilityFunc.SetBoolValueOfPref("roleSoundOn", !UtilityFunc.BoolValueOfPref("roleSoundOn"));
            Debug.Log("B:key int role sound:" + PlayerPrefs.GetInt("roleSoundOn"));
            bool roleSoundOn = UtilityFunc.BoolValueOfPref("roleSoundOn");
            Debug.Log("C:key int role sound:" + PlayerPrefs.GetInt("roleSoundOn"));
            roleSoundImg.sprite = Resources.Load("Images/Btn/" + (roleSoundOn ? "btn_swith_on" : "btn_swith_off"), typeof(Sprite)) as Sprite;
            Debug.Log("D:key int role sound:" + PlayerPrefs.GetInt("roleSoundOn"));
        });

        developBtn.onClick.AddListener(() =>
        {
            // Each click instantiates a new panel under the object named "View", so repeated
            // clicks stack several copies.
            Transform parentView = GameObject.Find("View").transform;
            GameObject payPre = Resources.Load<GameObject>("Prefabs/Payixiao");
            Instantiate(payPre.transform, parentView);
        });

        rolesBtn.onClick.AddListener(() =>
        {
            // Same pattern as the button above, with another prefab under "View".
            GameObject optionPre = Resources.Load<GameObject>("Prefabs/SoundRolesNames");
            Instantiate(optionPre.transform, GameObject.Find("View").transform);
        });
    }
}
