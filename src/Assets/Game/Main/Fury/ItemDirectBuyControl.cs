/*
 * Shows a time-limited direct-sale offer on a pet card and counts it down. DirectButSetting looks
 * up an offer for the pet and, if one is found, fills the labels and arms the countdown. The
 * once-per-second DirectEndTimeCheck runs only while the object is enabled, starting from the next
 * OnEnable after arming. When the offer runs out, the pet is passed to the pet panel so its sale
 * card can be removed.
 */
using UnityEngine;

public class ItemDirectBuyControl : MonoBehaviour
{

	public GameObject DirectBuyDefaultObject;
	public GameObject DirectBuySpecialObject;
	public UILabel DirectBuyTimeLabel;
	public UILabel DirectBuyTitleLabel;
	public UILabel DirectBuy_CashPriceLabel;
	
	/// <summary>
	/// True while an offer is being counted down. DirectSellIndex holds that offer's table key,
	/// with 0 meaning none.
	/// </summary>
	private bool DirectSellStart = false;
	private int DirectSellIndex = 0;

	private StoragePet petData = null;

	private void OnEnable ()
	{
		if(DirectSellStart == true)
		{
			CancelInvoke("DirectEndTimeCheck");
			InvokeRepeating("DirectEndTimeCheck", 0, 1);
		}
	}
	
	private void OnDisable ()
	{
		CancelInvoke("DirectEndTimeCheck");
	}

	/// <summary>
	/// Takes the first table entry that has object type code 2, has an object index equal to the
	/// pet's table index, and passes CheckDirectSellList. If none matches, nothing is changed or
	/// armed. A sell type code of 1 selects the special layout; any other value selects the default
	/// one.
	/// </summary>
	public void DirectButSetting (StoragePet data)
	{
		petData = data;

		if(DRGameMgr.instance.DirectSellTable != null)
		{
			int index;
			DRDirectSellData DirectsellData = null;
			foreach(DRDirectSellData value in DRGameMgr.instance.DirectSellTable.Values) 
			{
				if(value.object_type_code == 2)			//펫인가 ?
				{
					index = value.object_index;			//펫의 인덱스
					if(index == data.tableData.index)	//같은지 비교
					{
						if(DRDataStorageMgr.instance.CheckDirectSellList(value.Index) == true)
						{
							DirectsellData = value;
							break;
						}									
					}
				}
			}
			
			if(DirectsellData != null)
			{
				if(DirectsellData.sell_type_code != 1)
				{
					DirectBuyDefaultObject.SetActive(true);
					DirectBuySpecialObject.SetActive(false);
				}
				else
				{
					DirectBuyDefaultObject.SetActive(false);
					DirectBuySpecialObject.SetActive(true);
				}
				
				DirectBuyTimeLabel.gameObject.SetActive(true);
				DirectBuyTitleLabel.gameObject.SetActive(true);
				
				DirectBuyTitleLabel.text = DirectsellData.directsell_dsc;

				DirectBuy_CashPriceLabel.text = data.tableData.upg_cashprice.ToString();

				DirectSellIndex = DirectsellData.Index;
				DirectSellStart = true;
			}
		}

	}

	
	public void DirectEndTimeCheck()
	{
		
		if(DirectSellStart == true && DirectSellIndex != 0 && DRGameMgr.instance.DirectSellTable != null)
		{
			if(DRGameMgr.instance.DirectSellTable.ContainsKey(DirectSellIndex))
			{
				DRDirectSellData DirectSellData;
				DRGameMgr.instance.DirectSellTable.TryGetValue(DirectSellIndex, out DirectSellData);
				
				// Remaining time is the offer's end time minus the local time shifted by the
				// stored time gap.
				System.TimeSpan remainTime = DirectSellData.end_time - System.DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap());
				
				// Once the end time has passed, the timer stops and the pet card is removed. The
				// label is still written afterwards, using the negative span.
				if(remainTime.Ticks < 0)
				{
					DirectSellStart = false;
					CancelInvoke("DirectEndTimeCheck");

					if(petData != null)
					{
						DRMainUIControl.instance.Main_UnitSystem.PetControlScript.LimitOverDirectSell(petData.petIndex);
					}
				}
				DirectBuyTimeLabel.text = string.Format( DRNotiMessage.instance.GetMessage(994), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			}
		}
		
	}
}
