/*
 * A general patch that pairs a forward action and an inverse action over the same location and
 * action value. Action computes this patch's Value from its parent. InverseAction recomputes Value
 * from the patch's own Value, replacing the applied state with the reverted one. A patch built
 * with an externally changed value skips its forward action until an inverse has run.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Diagnostics;

  [DebuggerDisplay(@"Action Type={_action, nq}, ActionValue={ActionValue}, Location={Location}, Value={Value}")]
  public class Patch<TPatchValue, TLocation, TActionValue>: BasePatch<TPatchValue, TLocation, TActionValue>
  {
    private readonly IPatchAction<TPatchValue, TLocation, TActionValue> _action;

    private readonly IPatchAction<TPatchValue, TLocation, TActionValue> _inverseAction;

    public Patch(TPatchValue value)
      : base(value)
    {
    }

	  /// <summary>
	  /// Both actions are required here, so HasAction and HasInverseAction are true for any patch
	  /// made by these constructors.
	  /// </summary>
	  public Patch(AbstractPatch<TPatchValue> parent, TLocation location, TActionValue value, IPatchAction<TPatchValue, TLocation, TActionValue> action, IPatchAction<TPatchValue, TLocation, TActionValue> inverseAction)
      : base(parent, location, value)
    {
      if (action == null)
        throw new ArgumentNullException("action");

      if (inverseAction == null)
        throw new ArgumentNullException("inverseAction");

      _action          = action;
      _inverseAction   = inverseAction;
    }

	  public Patch(AbstractPatch<TPatchValue> parent, TPatchValue externalChangedValue, TLocation location, TActionValue value, IPatchAction<TPatchValue, TLocation, TActionValue> action, IPatchAction<TPatchValue, TLocation, TActionValue> inverseAction)
      : base(parent, externalChangedValue, location, value)
    {
      if (action == null)
        throw new ArgumentNullException("action");

      if (inverseAction == null)
        throw new ArgumentNullException("inverseAction");

      _action        = action;
      _inverseAction = inverseAction;
    }

	  public override TPatchValue Action()
		{
			// When the value was already applied elsewhere, the forward action is skipped and the
			// supplied value is returned as is.
			if (!ValueProcessedExternal) 
        Value = _action.Execute(Parent, Location, ActionValue);

      return Value;
    }

    public override bool HasAction
    {
      get { return _action != null; }
    }

    public override bool HasInverseAction
    {
      get { return _inverseAction != null; }
    }

    public override TPatchValue InverseAction()
    {
			// When Value resolves to null, the inverse is first applied to the parent's value and
			// the result is stored.
			if (Value == null)
        Value = _inverseAction.Execute(Parent, Location, ActionValue);

			// The inverse then acts on this patch itself, so its input is this patch's own Value
			// and the result overwrites it.
			Value = _inverseAction.Execute(this, Location, ActionValue);

			// Clearing the flag lets a later Action run the forward action again instead of
			// returning the external value.
			ValueProcessedExternal = false;
      return Value;
    }
	}
}
