/*
 * Resolves relative paths against the current directory, leaves rooted paths unchanged and turns
 * null or empty input into an empty string.
 */
using System.IO;

namespace Bravaza.CSharpV8.Scripting
{
	public static class ScriptLocationHelper
	{
		public static string ToPath(string pathOrLocation)
		{
			if (string.IsNullOrEmpty(pathOrLocation)) return "";
			return Path.IsPathRooted(pathOrLocation) ? pathOrLocation : Path.GetFullPath(pathOrLocation);
		}
		public static string ToScriptLocation(string pathOrLocation)
		{
			return ToPath(pathOrLocation);
		}
	}
}
