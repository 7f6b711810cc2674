/*
 * An undoable XElement patch that hands its work to two action objects. Action runs the insert
 * action with the source location and property, the target location and name and both attribute
 * lists, then keeps the list of elements that action changed. InverseAction passes that list to
 * the rollback action. Action must therefore run before InverseAction, or the rollback receives a
 * null list.
 */
using System;

namespace Cyravex.Graph
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Linq;

    using Undo;

    [DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, OldActionValue={OldActionValue}, Value={Value}")]
    public class InsertXElementFromPropertyPatch<TLocation, TActionValue>: BasePatch<XElement, TLocation, TActionValue>
    {
        readonly IPatchInsertXElementFromPropertyAction<TLocation, TActionValue> _action;
        readonly IPatchRollbackChangesAction<XElement, IEnumerable<Tuple<ActionType, XElement, TActionValue>>, TActionValue> _inverseAction;

        /// <summary>
        /// Value-only patch with no actions set, so HasAction and HasInverseAction are false.
        /// </summary>
        public InsertXElementFromPropertyPatch(XElement value): base(value)
        {
        }

        public InsertXElementFromPropertyPatch(
            AbstractPatch<XElement> parent, 
            TLocation sourceLocation,
            TActionValue sourceProperty,
            TLocation targetLocation,
            TActionValue targetName,
            IEnumerable<KeyValuePair<TActionValue, object>> attributes,
            IEnumerable<KeyValuePair<TActionValue, object>> additionalAttributes,
            IPatchInsertXElementFromPropertyAction<TLocation, TActionValue> action,
            IPatchRollbackChangesAction<XElement, IEnumerable<Tuple<ActionType, XElement, TActionValue>>, TActionValue> inverseAction) : base(parent, sourceLocation, sourceProperty)
        {
            this.TargetLocation = targetLocation;
            this.TargetName = targetName;
            // Both attribute sequences are copied into lists, so they must not be null, and later
            // changes to the caller's sequences do not reach the patch.
            this.Attributes = attributes.ToList();
            this.AdditionalAttributes = additionalAttributes.ToList();

            _action = action;
            _inverseAction = inverseAction;
        }

        public override XElement Action()
        {   
            IEnumerable<Tuple<ActionType, XElement, TActionValue>> listOfChangedElements;
            XElement newValue = _action.Execute(
                this.Parent,
                this.Location,
                this.ActionValue,
                this.TargetLocation,
                this.TargetName,
                this.Attributes,
                this.AdditionalAttributes,
                out listOfChangedElements);

            // Kept for InverseAction; each tuple pairs an ActionType with an element and a value.
            this.ChangedElements = listOfChangedElements;

            return newValue;
        }

        public IEnumerable<KeyValuePair<TActionValue, object>> Attributes { get; private set; }

        public IEnumerable<KeyValuePair<TActionValue, object>> AdditionalAttributes { get; private set; }

        public override bool HasAction
        {
            get
            {
                return this._action != null;
            }
        }

        public override bool HasInverseAction
        {
            get
            {
                return this._inverseAction != null;
            }
        }

        public override XElement InverseAction()
        {
            // When the patch has no value, the rollback first runs against the parent. It then
            // always runs against this patch, and only that second result is returned.
            if (null == Value)
            {
                _inverseAction.Execute(this.Parent, this.ChangedElements, this.ActionValue);
            }

            return _inverseAction.Execute(this, this.ChangedElements, this.ActionValue);
        }

        public IEnumerable<Tuple<ActionType, XElement, TActionValue>> ChangedElements { get; private set; }
        
        public TLocation TargetLocation { get; protected set; }
        
        public TActionValue TargetName { get; protected set; }
    }
}
