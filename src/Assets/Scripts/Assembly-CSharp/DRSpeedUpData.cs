/*
 * Plain data row for a speed-up entry; Clear resets every field to zero or an empty string.
 */
using UnityEngine;

public class DRSpeedUpData {
		public int index;
		public string name;
		public int speedLv;
		public float addSpeed;
		public float duration;
		public int minCombo;
		public int maxCombo;
	
		public DRSpeedUpData()
		{

		}
	
		public void Clear()
		{
				index = 0;
				name = string.Empty;
				speedLv = 0;
				addSpeed = 0.0f;
				duration = 0.0f;
				minCombo = 0;
				maxCombo = 0;
		}
}
