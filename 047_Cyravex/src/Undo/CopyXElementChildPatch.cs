/*
 * A patch that runs a child-copy action against its parent's XML tree and keeps the returned
 * change record for undo. Action stores that record in TargetElementTuple, and InverseAction needs
 * it, so Action must run first. The source location and source property go into the base Location
 * and ActionValue.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Diagnostics;
  using System.Xml.Linq;

  [DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, OldActionValue={OldActionValue}, Value={Value}")]
  public class CopyXElementChildPatch<TLocation, TActionValue> : BasePatch<XElement, TLocation, TActionValue>
  {
    public CopyXElementChildPatch(XElement value)
      : base(value)
    {
    }

    /// <summary>
    /// Neither action is checked for null; HasAction and HasInverseAction report whether each one
    /// was supplied.
    /// </summary>
    public CopyXElementChildPatch(AbstractPatch<XElement> parent, TLocation sourceLocation, TActionValue sourceProperty, Func<XElement, TActionValue> targetIdentifierSelector, TLocation targetLocation, TActionValue targetProperty, Func<XElement, string, bool> targetSelector, IPatchCopyXElementChildAction<TLocation, TActionValue> action, IPatchRemoveAction<XElement, Tuple<ActionType, XElement, string>, string, Tuple<ActionType, XElement, string>> inverseAction)
      : base(parent, sourceLocation, sourceProperty)
    {
      TargetIdentifierInSource = targetIdentifierSelector;
      TargetLocation            = targetLocation;
      TargetProperty            = targetProperty;

      TargetSelector             = targetSelector;

      _action          = action;
      _inverseAction   = inverseAction;
    }

    public override XElement Action()
    {
	    Tuple<ActionType, XElement, string> targetElement;

      // The action runs on Parent, and this patch's Value is never assigned here, so on a chained
      // patch it keeps resolving to the parent's tree.
      var value = _action.Execute(Parent, Location, ActionValue, TargetIdentifierInSource, TargetLocation, TargetProperty, TargetSelector, out targetElement);
			TargetElementTuple = targetElement;

      return value;
    }

    public override bool HasAction
    {
      get { return _action != null; }
    }

    public override bool HasInverseAction
    {
      get { return _inverseAction != null; }
    }

    public override XElement InverseAction()
    {
	    Tuple<ActionType, XElement, string> unused;

			// Returns null when Action has not run yet or wrote nothing, so there is nothing to
			// undo.
			if (TargetElementTuple == null)
				return null;

			if (Value == null)
        _inverseAction.Execute(Parent, TargetElementTuple, null, out unused);

      // The result is the parent's tree after the recorded write has been reverted.
      return _inverseAction.Execute(Parent, TargetElementTuple, null, out unused);
    }

    public Tuple<ActionType, XElement, string> TargetElementTuple { get; private set; }

    public Func<XElement, TActionValue> TargetIdentifierInSource { get; protected set; }

    public TLocation TargetLocation { get; protected set; }

    public TActionValue TargetProperty { get; protected set; }

    /// <summary>
    /// A predicate taking a target child and the source's identifier string; unlike the other
    /// settings, it is a public field.
    /// </summary>
    public Func<XElement, string, bool> TargetSelector;

    private readonly IPatchCopyXElementChildAction<TLocation, TActionValue> _action;

    private readonly IPatchRemoveAction<XElement, Tuple<ActionType, XElement, string>, string, Tuple<ActionType, XElement, string>> _inverseAction;
  }
}
