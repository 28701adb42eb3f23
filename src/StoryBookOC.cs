/*
 * Story book page that shows the chapters from the start of the current group of seven up to the
 * saved "playerStoryIndex". Each shown button is renamed to its story index, and its click handler
 * parses that name back to open a StoryDetail panel. The header picks one of three titles by index
 * range.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StoryBookOC : MonoBehaviour
{

    public Button closeBtn;
    public Text headText;

    void Start()
    {
        InitView();
        UtilityWork();
        
    }

    void UtilityWork()
    {

        closeBtn.onClick.AddListener(() => 
        {
               
            Destroy(this.gameObject);
        
        });

    }


    void InitView()
    {
        int index = PlayerPrefs.GetInt("playerStoryIndex");
        //first view ,7items
        for (int i = 0; i <= index % 7; i++)
        {
            int storyIndex = index - index % 7 + i;
            Transform book = this.gameObject.transform.Find("Btn" + (i + 1));
            book.name = storyIndex.ToString();
            Text indexText = book.Find("Index").GetComponent<Text>();

            Debug.Log("storyID:" + storyIndex);
            // The displayed number is the story's own ids plus one, written as Chinese numerals.
            int storyNameIndex = FileC.instance.jsonStoryArr[storyIndex].ids + 1;
            indexText.text = UtilityFunc.NumToChinese(storyNameIndex);
            Text titleText = book.Find("Title").GetComponent<Text>();
            titleText.text = FileC.instance.jsonStoryArr[storyIndex].name;

            Button btnBook = book.GetComponent<Button>();


            btnBook.onClick.AddListener(()=> {

                Debug.Log("show book detail");
                // The story index is read from the button's name when clicked; that name was set
                // to storyIndex above.
                ShowStoryDetail(int.Parse(btnBook.name));
                }   );
        }

        // The three branches cover every value: up to 34, 35 to 55, and 56 or more.
        if (index <= 34)
        {
            headText.text = "年少轻狂";
        }
        else if (index > 34 && index < 56)
        {
            headText.text = "江湖风云";
        }
        else if (index >= 56)
        {
            headText.text = "所谓侠客";
        }

    }

    void ShowStoryDetail(int storyIndex)
    {
        Transform father = GameObject.Find("View").transform;

        GameObject prefab = (GameObject)Resources.Load("Prefabs/StoryDetail");

        Transform detailPanel = Instantiate(prefab.transform, father);

        StoryDetailOC storyDetailOC = detailPanel.GetComponent<StoryDetailOC>();
        storyDetailOC.ids = storyIndex;
        storyDetailOC.InitView();


    }


}
