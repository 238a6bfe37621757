/*
 * Shows notice-table messages on this object's UILabel for each row's view time. The instance
 * property finds an existing component or makes a GameObject to host one, and OnDestroy clears the
 * cache so the next access searches again. Both display coroutines go through ShowMsg, which
 * writes the formatted text and returns how long to wait before the label is cleared or the title
 * scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRNotiMessage : MonoBehaviour
{
	private static DRNotiMessage s_Instance = null;

	public static DRNotiMessage instance
	{
		get
		{
			if (null == s_Instance)
			{
				s_Instance = UnityEngine.Object.FindObjectOfType(typeof(DRNotiMessage)) as DRNotiMessage;
			}

			if (null == s_Instance)
			{
				GameObject NotiMessage = new GameObject("DRNotiMessage");
				s_Instance = NotiMessage.AddComponent(typeof(DRNotiMessage)) as DRNotiMessage;
			}

			return s_Instance;
		}
	}

	private void OnDestroy()
	{
		s_Instance = null;
	}

	// 공지 테이블의 문구
	public string GetMessage(int i_Index)
	{
		Dictionary<int, DRNotiStringData> notiTable = (Dictionary<int, DRNotiStringData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable);

		// The indexer throws KeyNotFoundException for an index that is not in the table.
		return notiTable[i_Index].notiDesc;
	}

	// 깊이 통과 메시지를 표시시간 동안 보여준다
	public void ViewPassMsg(int i_Meters)
	{
		StopCoroutine("coViewPassMsg");
		StartCoroutine("coViewPassMsg", i_Meters);
	}

	// 서버 연결이 끊긴 메시지를 보여주고 타이틀로 돌아간다
	public void ReturnTitlePopup()
	{
		// Only the depth message is stopped, so its clearing step cannot blank the disconnect
		// text.
		StopCoroutine("coViewPassMsg");
		StartCoroutine("coReturnTitlePopup");
	}

	IEnumerator coViewPassMsg(int i_Meters)
	{
		yield return new WaitForSeconds(ShowMsg(611, i_Meters));

		GetComponent<UILabel>().text = string.Empty;
	}

	IEnumerator coReturnTitlePopup()
	{
		yield return new WaitForSeconds(ShowMsg(972, 0));

		Application.LoadLevel("title");
	}

	// 메시지를 라벨에 띄우고 표시시간을 돌려준다
	private float ShowMsg(int i_Index, int i_Value)
	{
		Dictionary<int, DRNotiStringData> notiTable = (Dictionary<int, DRNotiStringData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable);

		UILabel msgLabel = GetComponent<UILabel>();
		if (null == msgLabel)
		{
			msgLabel = gameObject.AddComponent<UILabel>();
		}

		// i_Value fills the {0} placeholder; coReturnTitlePopup passes 0.
		msgLabel.text = string.Format(notiTable[i_Index].notiDesc, i_Value);

		return notiTable[i_Index].viewTime;
	}
}
