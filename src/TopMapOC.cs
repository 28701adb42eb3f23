/*
 * Overlay whose only behavior is a close button, wired in Start, that destroys the overlay's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class TopMapOC : MonoBehaviour
{

    public Button closeBtn;

    void Start()
    {
        UtilitySetting();
    }

    void UtilitySetting()
    {
        closeBtn.onClick.AddListener(()=> {
              Destroy(this.gameObject);
        });
    }


}
