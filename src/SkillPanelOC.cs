/*
 * Wires the run button in Start so it leaves the skill panel: it loads the "Map" scene when
 * UtilityC.instance.prePlace is zero or more, and the "JiangHu" scene when it is negative.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillPanelOC : MonoBehaviour
{
    public Button runBtn;
    public Button gentleBtn;
    
    void Start()
    {
      
        UtilityWork();
    }

    void UtilityWork()
    {
        runBtn.onClick.AddListener(()=>
        {
            if (UtilityC.instance.prePlace >= 0)
                SceneManager.LoadScene("Map",LoadSceneMode.Single);
            else
                SceneManager.LoadScene("JiangHu", LoadSceneMode.Single);

        });

    }


}
