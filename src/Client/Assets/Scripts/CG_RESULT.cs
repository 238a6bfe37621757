/*
 * Empty internal class in Common.Result that declares no members.
 */
namespace Common.Result
{
	class CG_RESULT
	{
	}
}
