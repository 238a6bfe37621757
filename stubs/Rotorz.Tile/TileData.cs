// Stand-in for Rotorz Tile System's TileData: what one painted tile holds (its brush, its object and flags).
using UnityEngine;

namespace Rotorz.Tile
{
	public class TileData
	{
		public Brush brush;
		public GameObject gameObject;
		public bool Empty = true;
		int flags;

		public bool HasGameObject
		{
			get { return gameObject != null; }
		}

		public bool GetUserFlag (int flag)
		{
			return (flags & (1 << flag)) != 0;
		}

		public void SetUserFlag (int flag, bool on)
		{
			if (on) flags |= 1 << flag;
			else flags &= ~(1 << flag);
		}

		public void Clear ()
		{
			brush = null;
			gameObject = null;
			Empty = true;
			flags = 0;
		}
	}
}
