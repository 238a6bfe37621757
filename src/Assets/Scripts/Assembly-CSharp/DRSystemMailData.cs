/*
 * Plain data row for a system mail: index, name, title and body text, with Clear emptying all
 * four.
 */
using UnityEngine;

public class DRSystemMailData {
		public int index;
		public string name;
		public string Sysmail_title;
		public string Sysmail_desc;

		public DRSystemMailData()
		{

		}

		public void Clear()
		{
			index = 0;
			name = string.Empty;
			Sysmail_title = string.Empty;
			Sysmail_desc = string.Empty;
		}
}
