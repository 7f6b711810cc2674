/*
 * A patch group tagged with a version. Dispose resets the version before the base group's cleanup,
 * but only when it is called through this type, because it hides the base method rather than
 * overriding it.
 */
namespace Cyravex.Undo
{
  public class VersionPatchGroup<TPatchValue, TVersion>
      : PatchGroup<TPatchValue>, IVersionPatchGroup<TVersion>
  {
    public TVersion Version { get; set; }

    public new void Dispose()
    {
      Version = default(TVersion);
      base.Dispose();
    }
  }
}
