/*
 * Factory contract for patches: one overload builds a root patch from a value, and the other
 * chains a child patch onto a parent for an add, remove or replace.
 */
namespace Cyravex.Undo
{
  public enum PatchFactoryAction
  {
    Add,

    Remove,

    Replace
  }

  public abstract class AbstractPatchFactory<TPatchValue>
  {
    public abstract AbstractPatch<TPatchValue> CreatePatch(TPatchValue patchValue);

    public abstract AbstractPatch<TPatchValue> CreatePatch<TLocation, TActionValue>(AbstractPatch<TPatchValue> parent, TLocation location, PatchFactoryAction action, TActionValue actionValue);
  }
}
