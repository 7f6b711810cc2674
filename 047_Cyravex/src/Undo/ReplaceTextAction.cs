/*
 * Returns the patch's string with every occurrence of oldValue replaced by newValue. For example,
 * "a-b-a" with "a"→"c" gives "c-b-c".
 */
namespace Cyravex.Undo
{
  public class ReplaceTextAction : IPatchReplaceAction<string, string, string>
  {
    public string Execute(AbstractPatch<string> patch, string location, string oldValue, string newValue)
    {
      return patch.Value.Replace(oldValue, newValue);
    }
  }
}
