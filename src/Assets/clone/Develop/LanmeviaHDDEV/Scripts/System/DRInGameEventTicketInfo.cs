using UnityEngine;

// 게임 중 획득한 이벤트 티켓 수 표시
public class DRInGameEventTicketInfo : MonoBehaviour {

	public UILabel CountLabel;

	/// <summary>
	/// Shows the count as plain digits, e.g. 1200 as "1200".
	/// </summary>
	public void SetCount( int count )
	{
		CountLabel.text = count.ToString();
	}
}
