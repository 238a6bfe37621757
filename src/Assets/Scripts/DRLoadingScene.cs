/*
 * Puts one random loading tip from the tooltip table on the label, waits LoadingTime seconds, then
 * loads the level named by NextLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// loading_to_gameplay / loading_to_mainmenu 씬: 로딩 팁을 하나 보여주고 NextLevel 로 넘어간다
public class DRLoadingScene : MonoBehaviour
{
	public UILabel ToolTipLabel;
	public float LoadingTime = 1.0f;
	public string NextLevel;

	IEnumerator Start()
	{
		DRGameTableMgr.instance.LoadLoadingToolTipTable();
		Dictionary<int, DRLoadingToolTipData> toolTipTable = (Dictionary<int, DRLoadingToolTipData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.LoadingToolTipTable);

		// The index is in 0..Count-1 and the loop counts it down, so 2 shows the third entry; an
		// empty table leaves the label as it was.
		int toolTip = Random.Range(0, toolTipTable.Count);
		foreach (DRLoadingToolTipData data in toolTipTable.Values)
		{
			if (toolTip-- == 0)
			{
				ToolTipLabel.text = data.desc;
				break;
			}
		}

		yield return new WaitForSeconds(LoadingTime);

		Application.LoadLevel(NextLevel);
	}
}
