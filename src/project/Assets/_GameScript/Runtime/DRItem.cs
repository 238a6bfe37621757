using UnityEngine;
using System.Collections;

// 게임 중 사용하는 아이템 (펫 기능 아이템의 기본)
public abstract class DRItem {

	public enum DRItemType
	{
		DRITEM_UNKNOWN = 0,
		DRITEM_DYNAMITE,
		DRITEM_OXYGEN,
		DRITEM_NITRO,
		DRITEM_GOD,
		DRITEM_ICEBOMB,
		DRITEM_ADDHP,
	}

	// value : 펫 기능 값 (func_value_2)
	public abstract IEnumerator Execute(int value);
}
