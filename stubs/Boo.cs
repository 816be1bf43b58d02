// Stand-in for the Boo language runtime (Boo.Lang is not served by any registry): the one
// operator the game's scripts call, which joins its two values as text.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object left, object right) { return string.Concat(left, right); }
	}
}
