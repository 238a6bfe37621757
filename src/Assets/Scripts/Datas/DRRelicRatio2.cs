/*
 * Data row pairing a rank with its ratio; Clear sets Error and zeros, and Setup copies all three
 * fields.
 */
using UnityEngine;

public class DRRelicRatio2 {

		//유물설정테이블데이터2
		public int Index;
        public DRDefine.RankGrade Rank;
        public int RankRatio;

		public DRRelicRatio2()
		{
				
		}
		
		public void Clear()
		{
				Index = 0;
                Rank = DRDefine.RankGrade.Error;
                RankRatio = 0;
		}
		
		/// <summary>
		/// Ratio2 must not be null; always returns true.
		/// </summary>
		public bool Setup( DRRelicRatio2 Ratio2 )
		{
				Index = Ratio2.Index;
                Rank = Ratio2.Rank;
                RankRatio = Ratio2.RankRatio;
				return true;
		}
}
