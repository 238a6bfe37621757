/*
 * Holds the latest notice array and unread-notice list received from packets. It hands them out as
 * lists that are created empty on first read when nothing has been set.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Packet;

public class DRNoticeData
{
    private List<CS_GAME_NOTICE_INFO> noticeList = null;

    private List<CS_NOTICE_NOT_VIEW_LIST_INFO> notViewNoticeList = null;

    private CS_GAME_NOTICE_INFO[] noticeInfo = null;

    public DRNoticeData()
    {
    }

    public void SetNoticeInfo(CS_GAME_NOTICE_INFO[] i_info)
    {
        // A null array is ignored, so the previous notices stay in place.
        if (i_info == null)
            return;

        if (noticeList == null)
            noticeList = new List<CS_GAME_NOTICE_INFO>();

        noticeList.Clear();
        foreach (CS_GAME_NOTICE_INFO info in i_info)
        {
            noticeList.Add(info);
        }

        // The array is kept alongside the copied list, and GetNoticeInfo returns null until this
        // has run.
        noticeInfo = i_info;
    }

    public void SetNotViewNoticeList(CS_NOTICE_NOT_VIEW_LIST_INFO[] info)
    {
        if (info == null)
            return;
        if (notViewNoticeList == null)
            notViewNoticeList = new List<CS_NOTICE_NOT_VIEW_LIST_INFO>();

        notViewNoticeList.Clear();
        foreach (CS_NOTICE_NOT_VIEW_LIST_INFO information in info)
            notViewNoticeList.Add(information);
    }

    public CS_GAME_NOTICE_INFO[] GetNoticeInfo()
    {
        return noticeInfo;
    }

    public List<CS_GAME_NOTICE_INFO> GetNoticeList()
    {
        // Callers get the stored list itself, so changes they make show up in later calls.
        if (noticeList == null)
            noticeList = new List<CS_GAME_NOTICE_INFO>();

        return noticeList;
    }

    public List<CS_NOTICE_NOT_VIEW_LIST_INFO> GetNotViewList()
    {
        if (notViewNoticeList == null)
            notViewNoticeList = new List<CS_NOTICE_NOT_VIEW_LIST_INFO>();
        return notViewNoticeList;
    }
}

/// <summary>
/// Pairs a notice with a texture.
/// </summary>
public class NoticeInfo
{
    public Texture2D texture;

    public CS_GAME_NOTICE_INFO noticeInfo;
}
