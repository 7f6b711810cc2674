/*
 * Overwrites text at an index with an equal-length string, for example "abcd" at 1 with "XY" gives
 * "aXYd".
 */
namespace Cyravex.Undo
{
	public class ReplaceAction: IPatchAction<string, int, string>
  {
    public string Execute(AbstractPatch<string> patch, int location, string value)
	  {
	    return patch.Value.Remove(location, value.Length).Insert(location, value);
	  }
  }
}
