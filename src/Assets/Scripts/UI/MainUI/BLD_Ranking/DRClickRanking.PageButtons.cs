/*
 * Drives the ranking window's page navigation. Only the first-page handler has a body: it sends a
 * ranking request with argument 1, shows the loading panel, and rebuilds the row of page-number
 * buttons. That rebuild reads the total page count from DRDataStorageMgr.instance and writes into
 * the shared rankingButtonInfo layout data. The remaining handlers have empty bodies, so they
 * change neither the request nor the page buttons.
 */
using UnityEngine;


using LitJson;

using Rotorz.Tile;

///////////////////////////////////////
// 버튼 클릭을 셀프로 만들어 대체함
public partial class DRClickRanking : MonoBehaviour {

	#region CLICK

	/// <summary>
	/// Jumps to the first page. The request is sent before any UI change, and nothing here waits
	/// for a reply, so the loading panel and button states update on the same frame as the click.
	/// </summary>
	void Click_1st_Btn(){

		DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN(1);

		if( Rank_Loading_Circle_Panel != null ) Rank_Loading_Circle_Panel.SetActive( true );

		// Page 1 has nothing before it, so the first-page button and both left-arrow buttons have
		// their colliders turned off and stop taking clicks.
		if( rankingButtonInfo.Btn_1st.collider != null ) rankingButtonInfo.Btn_1st.collider.enabled = false;
		if( rankingButtonInfo.Btn_Left.collider != null ) {rankingButtonInfo.Btn_Left.collider.enabled = false; rankingButtonInfo.Btn_Left_Middle.collider.enabled = false;}

		// Five or fewer pages all fit in the five number slots, so the last-page and right-arrow
		// buttons are disabled. For example, 5 pages disables them and 6 pages enables them. The
		// enable branch matters because an earlier state may have left these colliders off.
		if( DRDataStorageMgr.instance.GetAllPage() <= 5 )
		{
		    if( rankingButtonInfo.Btn_Last.collider != null ) rankingButtonInfo.Btn_Last.collider.enabled = false;
		    if( rankingButtonInfo.Btn_Right.collider != null ) {rankingButtonInfo.Btn_Right.collider.enabled = false; rankingButtonInfo.Btn_Right_Middle.collider.enabled = false;}
		}
		else
		{
		    if( rankingButtonInfo.Btn_Last.collider != null ) rankingButtonInfo.Btn_Last.collider.enabled = true;
		    if( rankingButtonInfo.Btn_Right.collider != null ) {rankingButtonInfo.Btn_Right.collider.enabled = true; rankingButtonInfo.Btn_Right_Middle.collider.enabled = true;}
		}


		// Only the page_Label_1 group of number slots is used for the first page, so the other two
		// groups are hidden.
		rankingButtonInfo.page_Label_2.THIS.SetActive(false);
		rankingButtonInfo.page_Label_3.THIS.SetActive(false);

		// The five slots get sprites score_1 to score_5, so they show pages 1 to 5. Slot 1 gets
		// Selected_Color because page 1 is now current, and the rest get Original_Color. This
		// clears any highlight left from an earlier selection.
		rankingButtonInfo.page_Label_1.page_Label_1.spriteName = "Img_ranking_score_1";
		rankingButtonInfo.page_Label_1.page_Label_1.color = rankingButtonInfo.Selected_Color;

		rankingButtonInfo.page_Label_1.page_Label_2.spriteName = "Img_ranking_score_2";
		rankingButtonInfo.page_Label_1.page_Label_2.color = rankingButtonInfo.Original_Color;

		rankingButtonInfo.page_Label_1.page_Label_3.spriteName = "Img_ranking_score_3";
		rankingButtonInfo.page_Label_1.page_Label_3.color = rankingButtonInfo.Original_Color;

		rankingButtonInfo.page_Label_1.page_Label_4.spriteName = "Img_ranking_score_4";
		rankingButtonInfo.page_Label_1.page_Label_4.color = rankingButtonInfo.Original_Color;

		rankingButtonInfo.page_Label_1.page_Label_5.spriteName = "Img_ranking_score_5";
		rankingButtonInfo.page_Label_1.page_Label_5.color = rankingButtonInfo.Original_Color;


		// Places the visible slots by changing only their local x; y and z are kept. Every branch
		// sets the active state of all five slots, so no part of an earlier layout survives. Odd
		// counts use fOddButton offsets and even counts use fEvenButton offsets. For example, 1
		// page puts its single slot at fOddButton_3, and 3 pages use fOddButton_2 to 4.
		switch( DRDataStorageMgr.instance.GetAllPage() )
		{
		case 1: 
			rankingButtonInfo.page_Label_1.Position_2.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_3.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_4.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_5.gameObject.SetActive(false);
			
			rankingButtonInfo.page_Label_1.Position_1.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_1.localPosition = new Vector3( rankingButtonInfo.fOddButton_3, rankingButtonInfo.page_Label_1.Position_1.localPosition.y, rankingButtonInfo.page_Label_1.Position_1.localPosition.z );
			break;
		// With 2 pages, slots 1 and 2 take fEvenButton_2 and fEvenButton_3, and slots 3 to 5 are
		// hidden.
		case 2: 
			rankingButtonInfo.page_Label_1.Position_3.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_4.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_5.gameObject.SetActive(false);

			rankingButtonInfo.page_Label_1.Position_1.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_1.localPosition = new Vector3( rankingButtonInfo.fEvenButton_2, rankingButtonInfo.page_Label_1.Position_1.localPosition.y, rankingButtonInfo.page_Label_1.Position_1.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_2.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_2.localPosition = new Vector3( rankingButtonInfo.fEvenButton_3, rankingButtonInfo.page_Label_1.Position_2.localPosition.y, rankingButtonInfo.page_Label_1.Position_2.localPosition.z );
			break;
		case 3: 
			rankingButtonInfo.page_Label_1.Position_4.gameObject.SetActive(false);
			rankingButtonInfo.page_Label_1.Position_5.gameObject.SetActive(false);

			rankingButtonInfo.page_Label_1.Position_1.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_1.localPosition = new Vector3( rankingButtonInfo.fOddButton_2, rankingButtonInfo.page_Label_1.Position_1.localPosition.y, rankingButtonInfo.page_Label_1.Position_1.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_2.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_2.localPosition = new Vector3( rankingButtonInfo.fOddButton_3, rankingButtonInfo.page_Label_1.Position_2.localPosition.y, rankingButtonInfo.page_Label_1.Position_2.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_3.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_3.localPosition = new Vector3( rankingButtonInfo.fOddButton_4, rankingButtonInfo.page_Label_1.Position_3.localPosition.y, rankingButtonInfo.page_Label_1.Position_3.localPosition.z );
			break;
		// With 4 pages, slots 1 to 4 take fEvenButton_1 to fEvenButton_4, and only slot 5 is
		// hidden.
		case 4: 
			rankingButtonInfo.page_Label_1.Position_5.gameObject.SetActive(false);

			rankingButtonInfo.page_Label_1.Position_1.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_1.localPosition = new Vector3( rankingButtonInfo.fEvenButton_1, rankingButtonInfo.page_Label_1.Position_1.localPosition.y, rankingButtonInfo.page_Label_1.Position_1.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_2.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_2.localPosition = new Vector3( rankingButtonInfo.fEvenButton_2, rankingButtonInfo.page_Label_1.Position_2.localPosition.y, rankingButtonInfo.page_Label_1.Position_2.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_3.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_3.localPosition = new Vector3( rankingButtonInfo.fEvenButton_3, rankingButtonInfo.page_Label_1.Position_3.localPosition.y, rankingButtonInfo.page_Label_1.Position_3.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_4.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_4.localPosition = new Vector3( rankingButtonInfo.fEvenButton_4, rankingButtonInfo.page_Label_1.Position_4.localPosition.y, rankingButtonInfo.page_Label_1.Position_4.localPosition.z );
			break;
		// Reached for any count other than 1 to 4, which includes 5 or more pages. All five slots
		// are shown at fOddButton_1 to fOddButton_5.
		default: 
			rankingButtonInfo.page_Label_1.Position_1.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_1.localPosition = new Vector3( rankingButtonInfo.fOddButton_1, rankingButtonInfo.page_Label_1.Position_1.localPosition.y, rankingButtonInfo.page_Label_1.Position_1.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_2.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_2.localPosition = new Vector3( rankingButtonInfo.fOddButton_2, rankingButtonInfo.page_Label_1.Position_2.localPosition.y, rankingButtonInfo.page_Label_1.Position_2.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_3.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_3.localPosition = new Vector3( rankingButtonInfo.fOddButton_3, rankingButtonInfo.page_Label_1.Position_3.localPosition.y, rankingButtonInfo.page_Label_1.Position_3.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_4.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_4.localPosition = new Vector3( rankingButtonInfo.fOddButton_4, rankingButtonInfo.page_Label_1.Position_4.localPosition.y, rankingButtonInfo.page_Label_1.Position_4.localPosition.z );

			rankingButtonInfo.page_Label_1.Position_5.gameObject.SetActive(true);
			rankingButtonInfo.page_Label_1.Position_5.localPosition = new Vector3( rankingButtonInfo.fOddButton_5, rankingButtonInfo.page_Label_1.Position_5.localPosition.y, rankingButtonInfo.page_Label_1.Position_5.localPosition.z );
			break;
		}
	}
	
	/// <summary>
	/// Empty body, so a click routed here has no effect.
	/// </summary>
	void Click_Last_Btn(){

	}
	
	void Click_Left_Btn(){

	}

	void Click_Right_Btn(){

	}

	// 랭킹창 아래쪽 버튼
	void Click_1_Btn(){

	}

	/// <summary>
	/// Like the other numbered-slot handlers, this has an empty body and leaves the selection
	/// highlight and colours as they are.
	/// </summary>
	void Click_2_Btn(){

	}

	void Click_3_Btn(){
	}

	void Click_4_Btn(){
	}

	void Click_5_Btn(){
	}


	#endregion
}
