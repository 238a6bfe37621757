/*
 * Empty internal class declaring no members, like CG_RESULT.
 */
namespace Common.Result
{
	class GA_RESULT
	{
	}
}
