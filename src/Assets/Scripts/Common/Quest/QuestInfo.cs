/*
 * Holds one quest's progress record: its id, state value, reward flag, count, table row, date
 * range and daily slot; Clear resets only the first four of these.
 */
using UnityEngine;
using System;

public class QuestInfo
{	
	public int Index; //id
	
	public int QuestState; // Quest value        	

	public bool RewardGet;

	public int QuestCount;

	public DRQuestInfoData TableData;

	public DateTime Start_Day;
	public DateTime End_Day;
	
	public byte DailyQuestSlot;

	public QuestInfo()
	{
	}

	public void Clear()
	{
		Index = 0;
		QuestState = 0;
		RewardGet = false;
		QuestCount = 0;
	}		
}
