/*
 * A patch node that swaps an old value for a new one at a location, using a single replace action
 * for both directions. Action passes OldActionValue as the old value and ActionValue as the new
 * one. InverseAction passes them the other way round to restore the old value, first against the
 * parent when this patch has no value, then against this patch, and returns that last result.
 */
using System.Diagnostics;

namespace Cyravex.Undo
{
  [DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, OldActionValue={OldActionValue}, Value={Value}")]
  public class ReplacePatch<TPatchValue, TLocation, TActionValue>
    : BasePatch<TPatchValue, TLocation, TActionValue>
  {
    private readonly IPatchReplaceAction<TPatchValue, TLocation, TActionValue> _replaceAction;

    /// <summary>
    /// OldActionValue is the value being replaced, while ActionValue holds the replacement.
    /// </summary>
    public TActionValue OldActionValue { get; protected set; }

    public ReplacePatch(TPatchValue value)
      : base(value)
    { }

    public ReplacePatch(AbstractPatch<TPatchValue> parent, TLocation location, TActionValue value, TActionValue oldValue, IPatchReplaceAction<TPatchValue, TLocation, TActionValue> action)
      : base(parent, location, value)
    {
      OldActionValue = oldValue;
      _replaceAction = action;
    }

    /// <summary>
    /// Applies the replacement to the parent patch's value.
    /// </summary>
    public override TPatchValue Action()
    {
      return _replaceAction.Execute(Parent, Location, OldActionValue, ActionValue);
    }

    public override bool HasAction { get { return _replaceAction != null; } }
    public override bool HasInverseAction { get { return _replaceAction != null; } }

    public override TPatchValue InverseAction()
    {
      // ReSharper disable PossibleNullReferenceException
      // ReSharper disable once CompareNonConstrainedGenericWithNull
      if (null == Value)
        _replaceAction.Execute(Parent, Location, ActionValue, OldActionValue);

      return _replaceAction.Execute(this, Location, ActionValue, OldActionValue);
      // ReSharper restore PossibleNullReferenceException
    }
  }
}
