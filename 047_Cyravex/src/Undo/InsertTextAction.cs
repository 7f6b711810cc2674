/*
 * Returns the patch's string with text inserted at an index, for example "ac" at 1 with "b" gives
 * "abc".
 */
namespace Cyravex.Undo
{
	public class InsertTextAction : IPatchAction<string, int, string>
  {
    public string Execute(AbstractPatch<string> patch, int location, string value)
    {
      return patch.Value.Insert(location, value);
    }
  }
}
