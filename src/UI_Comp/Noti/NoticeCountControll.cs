/*
 * Shows a row of up to ten notice counter objects, turning on the first Count of them and turning
 * off the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeCountControll : MonoBehaviour
{
    public GameObject Notice_1;
    public GameObject Notice_2;
    public GameObject Notice_3;
    public GameObject Notice_4;
    public GameObject Notice_5;
    public GameObject Notice_6;
    public GameObject Notice_7;
    public GameObject Notice_8;
    public GameObject Notice_9;
    public GameObject Notice_10;

    private List<GameObject> NoticeCountList;

    void Start()
    {

    }

    /// <summary>
    /// Builds the list on first use. For example, Count 3 activates indices 0 to 2; zero or less
    /// hides all of them, and 10 or more shows all ten.
    /// </summary>
    public void ActiveCount(int Count)
    {
        if (NoticeCountList == null)
            Init();

        for (int i = 0; i < NoticeCountList.Count; i++)
        {
            if ((Count - 1) >= i)
                NoticeCountList[i].gameObject.SetActive(true);
            else
                NoticeCountList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The add order decides which object stands for which position, with Notice_1 at index 0.
    /// </summary>
    private void Init()
    {
        NoticeCountList = new List<GameObject>();

        NoticeCountList.Add(Notice_1);
        NoticeCountList.Add(Notice_2);
        NoticeCountList.Add(Notice_3);
        NoticeCountList.Add(Notice_4);
        NoticeCountList.Add(Notice_5);
        NoticeCountList.Add(Notice_6);
        NoticeCountList.Add(Notice_7);
        NoticeCountList.Add(Notice_8);
        NoticeCountList.Add(Notice_9);
        NoticeCountList.Add(Notice_10);
    }
}
