using UnityEngine;

// The scene table: each level name the code loads, with the root objects the code finds in it by name or type
// and the components they carry. Scene content (art, layout) is not written: the engine stand-in fills references.
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterLevel("title", () =>
		{
			new GameObject("DRTtile").AddComponent<DRTitleScene>();
		});
	}
}
