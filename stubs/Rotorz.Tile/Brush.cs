// Stand-in for Rotorz Tile System's Brush: the brush a tile was painted with.
namespace Rotorz.Tile
{
	public class Brush
	{
	}
}
