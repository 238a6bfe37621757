/*
 * Store list entry that names its object after ItemIndex and, when clicked, passes that index to
 * the shop's DRClickShop.
 */
using UnityEngine;

public class DRShowItemList : MonoBehaviour
{	
	public int ItemIndex;
	public GameObject BLD_Store_001;
	
	public void SetName()
	{
		if (ItemIndex == 0) {
			return;
		}
		
		transform.name = ItemIndex.ToString ();
	}
	
	public void Click()
	{
		if (BLD_Store_001) {
			BLD_Store_001.GetComponent<DRClickShop> ().SetCurrentItemID (ItemIndex);
		}
	}
}
