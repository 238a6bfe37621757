using UnityEngine;

// The scene table: each level name the code loads, with the root objects the code finds in it by name or type
// and the components they carry, and the prefabs it loads by path. Scene content (art, layout) is not written:
// the engine stand-in fills the references a scene file would hold. One file a group of scenes.
public static partial class Scenes
{
	public static void Register()
	{
		RegisterTitle();
		RegisterMain();
		RegisterPlay();
		RegisterResult();
	}

	static partial void RegisterTitle();
	static partial void RegisterMain();
	static partial void RegisterPlay();
	static partial void RegisterResult();
}
