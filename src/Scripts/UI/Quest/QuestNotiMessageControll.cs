/*
 * Queues completed quests and scrolls their names across NotiLabel one at a time.
 * AddCompleteQuestNoti adds to the list, and StartAlretNoti shows the head entry and starts the
 * scroll. Update then moves the label each frame until it has travelled the text width plus
 * LabelWidth. At that point the head entry is removed, and the next entry, if any, starts again
 * from StartLabelPosition.x. The entry on screen stays in the list until its scroll ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestNotiMessageControll : MonoBehaviour
{
    public UILabel NotiLabel;
    private bool isNotiAnimattionStart = false;
    private List<QuestInfo> NotiMessageList;
    private float CurrentLabelMoveDistance = 0;

    public Vector3 StartLabelPosition = new Vector3(260, 0, 10);
    public float LabelMoveSpeed = 100f;
    private float LabelWidth = 500;
    private Vector2 CurrentTextRange = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if (this.isNotiAnimattionStart == true)
        {
            PlayAnimation();
        }
    }


    //퀘스트 완료하는 경우
    public void AddCompleteQuestNoti(QuestInfo completeQuest)
    {
        if (this.NotiMessageList == null)
        {
            this.NotiMessageList = new List<QuestInfo>();
        }
        // An entry that is already queued is skipped, so the same QuestInfo appears only once in
        // the queue at a time.
        if (this.NotiMessageList.Contains(completeQuest) == false)
        {
            this.NotiMessageList.Add(completeQuest);
        }
        
    }


    public void StartAlretNoti()
    {
        // A call made during a scroll only leaves the new entries queued, and they play after the
        // current one.
        if (this.isNotiAnimattionStart == true)
        {
            return;
        }
        else
        {
            this.isNotiAnimattionStart = true;
            NotiSetting(PopInfo());
        }

    }



    private void NotiSetting(QuestInfo info)
    {
        if (info == null)
        {
            return;
        }

        NotiLabel.text = string.Format("[" + info.TableData.name + "] 任务完成!!");

        CurrentTextRange = CalTextRange();

    }

    private QuestInfo PopInfo()
    {
        if (this.NotiMessageList == null)
        {
            return null;
        }

        if (this.NotiMessageList.Count > 0)
        {
            return this.NotiMessageList[0];
        }

        return null;
    }


    private void PlayAnimation()
    {
        Vector3 MoveTargetPosition = NotiLabel.gameObject.transform.localPosition;
        //초당 몇 픽셀 이동할 것인가
        MoveTargetPosition.x -= LabelMoveSpeed * Time.deltaTime;
        this.CurrentLabelMoveDistance += LabelMoveSpeed * Time.deltaTime;
        // Example: with LabelMoveSpeed 100 and a text width of 300, the scroll ends after 800
        // units, which is about 8 seconds.
        if (this.CurrentLabelMoveDistance >= (CurrentTextRange.x+LabelWidth))
        {
            this.isNotiAnimattionStart = false;
            this.CurrentLabelMoveDistance = 0;
            MoveTargetPosition.x = StartLabelPosition.x;
            if (HaveCheckNextNoti() == true)
            {
                NotiSetting(PopInfo());
                this.isNotiAnimattionStart = true;
            }
            else
            {
                isNotiAnimattionStart = false;
            }
        }
        NotiLabel.gameObject.transform.localPosition = MoveTargetPosition;

    }


    public Vector2 CalTextRange()
    {
        Vector2 TextRange = NotiLabel.font.CalculatePrintedSize(NotiLabel.text, false, UIFont.SymbolStyle.None) * 42f;

        return TextRange;
    }

    public bool HaveCheckNextNoti()
    {
        if (NotiMessageList == null || NotiMessageList.Count == 0)
        {
            return false;
        }

        // Drops the entry that just finished, and the caller then reads the new head entry with
        // PopInfo.
        this.NotiMessageList.RemoveAt(0);
        if (this.NotiMessageList.Count > 0)
        {
            return true;
        }
        
        return false;
    }


}
