/*
 * Returns the patch's string with value.Length characters removed, starting at location. For
 * example, "hello" at 1 with "el" gives "hlo".
 */
namespace Cyravex.Undo
{
  public class RemoveTextAction : IPatchAction<string, int, string>
  {
    public string Execute(AbstractPatch<string> patch, int location, string value)
    {
      return patch.Value.Remove(location, value.Length);
    }
  }
}
