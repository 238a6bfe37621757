using UnityEngine;

// title, intro and credit
public static partial class Scenes
{
	static partial void RegisterTitle()
	{
		Host.RegisterLevel("title", () =>
		{
			new GameObject("DRTtile").AddComponent<DRTitleScene>();
		});
	}
}
