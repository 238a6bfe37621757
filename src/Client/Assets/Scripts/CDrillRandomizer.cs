/*
 * Weighted random picker. Add registers keys with positive integer weights and keeps a running
 * total. GetRandomKey draws a key with a chance of weight divided by total, and
 * GetRandomKeyDeleteElement draws a key, removes it and lowers the total. Key 0 is refused because
 * 0 is the result for an empty picker.
 */
using System;
using System.Collections.Generic;

namespace Common.Util
{
	public class CDrillRandomData
	{
		public int  m_iProb;
		public int  m_iKey;
	}

	public class CDrillRandomizer
	{
		public int m_iSumProb = 0;
		public List<CDrillRandomData> m_ProbList = new List<CDrillRandomData>();
		
		private Random m_Rand = new Random();
		
		public void Add(int iKey, int iProb)
		{
			if (iKey == 0)
			{
				return;
			}
			if (iProb <= 0)
			{
				return;
			}

			CDrillRandomData Data = new CDrillRandomData();
			Data.m_iKey = iKey;
			Data.m_iProb = iProb;

			m_iSumProb += iProb;
			m_ProbList.Add(Data);
		}
		
		public int GetRandomKey()
		{
			if (m_iSumProb <= 0)
			{
				return 0;
			}
			// Next gives 0..sum-1, so iValue is 1..sum. With weights 3 and 5, values 1-3 pick the
			// first key and 4-8 pick the second.
			int iValue = m_Rand.Next(m_iSumProb) + 1;
			int iStart = 0;
			for (int i = 0; i < m_ProbList.Count; ++i)
			{
				if (iStart < iValue && iValue <= iStart + m_ProbList[i].m_iProb)
				{
					return m_ProbList[i].m_iKey;
				}

				iStart += m_ProbList[i].m_iProb;
			}
			return 0;
		}
		
		public int GetRandomKeyDeleteElement()
		{
			if (m_iSumProb <= 0)
			{
				return 0;
			}
			int iKey = 0;
			int iValue = m_Rand.Next(m_iSumProb) + 1;
			int iStart = 0;
			for (int i = 0; i < m_ProbList.Count; ++i)
			{
				if (iStart < iValue && iValue <= iStart + m_ProbList[i].m_iProb)
				{
					iKey = m_ProbList[i].m_iKey;
					m_iSumProb -= m_ProbList[i].m_iProb;
					m_ProbList.RemoveAt(i);
					return iKey;
				}
				
				iStart += m_ProbList[i].m_iProb;
			}
			return 0;
		}
		
		public void Clear()
		{    
			m_ProbList.Clear(); 
			m_iSumProb = 0;
			m_Rand = new Random();
		}
	}
}
