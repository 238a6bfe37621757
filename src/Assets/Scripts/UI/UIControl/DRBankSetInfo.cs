/*
 * Groups the bank product entries of one currency type with that type's tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRBankSetInfo : MonoBehaviour {
	public enum BankType
	{
		None = 0,
		Marble,
		Helmet,
		Gold,
	}

	public BankType currentType;
	
	public List<DRBankItemInfo> ItemList;

	// Use this for initialization
	void Start () {
	
	}
}
