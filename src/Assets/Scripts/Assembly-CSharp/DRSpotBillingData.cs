/*
 * Plain data row for a spot billing entry: schedule values, show settings, a billing index and
 * three icon resource slots, each with a name and a count. Clear resets every field to zero or an
 * empty string.
 */
using UnityEngine;


public class DRSpotBillingData {
		public int index;
		public int group_index;
		public string name;
		public int type_code;
		public int type_showup;
		public int show_per;
		public int Showup_List;
		public int time_a;
		public int time_b;
        public string Start_day;
        public string End_day;
		public int billing_index;
		public string iconRSC1;
		public string iconRSC1_name;
		public string iconRSC1_count;
		public string iconRSC2;
		public string iconRSC2_name;
		public string iconRSC2_count;
		public string iconRSC3;
		public string iconRSC3_name;
		public string iconRSC3_count;
        public string itm_desc;

        public DRSpotBillingData()
		{

		}

		/// <summary>
		/// The day fields and icon counts are strings, so they are reset to empty rather than zero.
		/// </summary>
		public void Clear(){
			index = 0;
			group_index = 0;
			name = string.Empty;
			type_code = 0;
			type_showup = 0;
			show_per =  0;
			Showup_List = 0;
			time_a = 0;
			time_b = 0;
			Start_day = string.Empty;
			End_day = string.Empty;
			billing_index = 0;
			iconRSC1 = string.Empty;
			iconRSC1_name = string.Empty;
			iconRSC1_count = string.Empty;
			iconRSC2 = string.Empty;
			iconRSC2_name = string.Empty;
			iconRSC2_count = string.Empty;
			iconRSC3 = string.Empty;
			iconRSC3_name = string.Empty;
			iconRSC3_count = string.Empty;
            itm_desc = string.Empty;
		}
}
