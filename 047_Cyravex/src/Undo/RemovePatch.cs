/*
 * A patch node that removes something at a location through a remove action and undoes it through
 * an add action. Action runs the remove action against the parent patch. InverseAction runs the
 * add action against the parent when this patch has no value yet, then against this patch itself,
 * and returns that last result.
 */
using System.Diagnostics;

namespace Cyravex.Undo
{
  [DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, Value={Value}")]
  public class RemovePatch<TPatchValue, TLocation, TActionValue, TRemoved>
    : BasePatch<TPatchValue, TLocation, TActionValue>
  {
    private readonly IPatchRemoveAction<TPatchValue, TLocation, TActionValue, TRemoved> _action;
    private readonly IPatchAddAction<TPatchValue, TLocation, TActionValue, TRemoved> _inverseAction;

    /// <summary>
    /// Only the value is set and no actions are given, so HasAction and HasInverseAction report
    /// false.
    /// </summary>
    public RemovePatch(TPatchValue value)
      : base(value)
    { }

    public RemovePatch(AbstractPatch<TPatchValue> parent, TLocation location, TActionValue value,
      IPatchRemoveAction<TPatchValue, TLocation, TActionValue, TRemoved> action,
      IPatchAddAction<TPatchValue, TLocation, TActionValue, TRemoved> inverseAction)
      : base(parent, location, value)
    {
      _action = action;
      _inverseAction = inverseAction;
    }

    /// <summary>
    /// What was removed comes back through the out parameter but is discarded; only the updated
    /// patch value is returned.
    /// </summary>
    public override TPatchValue Action()
    {
      TRemoved removed;
      return _action.Execute(Parent, Location, ActionValue, out removed);
    }

    /// <summary>
    /// These report whether each direction's action was supplied, since Action and InverseAction
    /// use the fields directly.
    /// </summary>
    public override bool HasAction { get { return _action != null; } }
    public override bool HasInverseAction { get { return _inverseAction != null; } }

    public override TPatchValue InverseAction()
    {
      TRemoved removed;
      // ReSharper disable PossibleNullReferenceException
      // ReSharper disable once CompareNonConstrainedGenericWithNull
      if (null == Value)
        _inverseAction.Execute(Parent, Location, ActionValue, out removed);

      return _inverseAction.Execute(this, Location, ActionValue, out removed);
      // ReSharper restore PossibleNullReferenceException
    }
  }
}
