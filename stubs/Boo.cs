// Stand-in for Boo's runtime (Boo.Lang.Builtins), which is not served on NuGet: print writes a line.
namespace Boo.Lang
{
	public static class Builtins
	{
		public static void print (object message) { System.Console.WriteLine(message); }
	}
}
