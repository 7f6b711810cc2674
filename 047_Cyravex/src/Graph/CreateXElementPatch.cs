using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Undo;

namespace Cyravex.Graph
{
	/// <summary>
	/// A patch that contains a target element, an action value, an inverse action value and a specific location.
	/// </summary>
	/// <typeparam name="TPatchValue">The type of the value the patch will hold.</typeparam>
	/// <typeparam name="TLocation">The type of the location the patch will use.</typeparam>
	/// <typeparam name="TActionValue">The type of the value the actions will use.</typeparam>
	/// <typeparam name="TTarget">The type of the target the patch will use.</typeparam>
	[DebuggerDisplay("ActionValue={ActionValue}, Location={Location}, OldActionValue={OldActionValue}, Value={Value}")]
    public class CreateXElementPatch<TPatchValue, TLocation, TActionValue, TTarget> : BasePatch<TPatchValue, TLocation, TActionValue>
    {
        /// <summary>
        /// Null when the single-argument constructor is used. In that case HasAction and
        /// HasInverseAction report false, and Action would throw NullReferenceException.
        /// </summary>
        private readonly IPatchCreateXElementAction<TPatchValue, TLocation, TActionValue, TTarget> _createXElementAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateXElementPatch{T,L,AV,TG}"/> class.
        /// This is necessary for initializing the global value for the given tree.
        /// </summary>
        /// <param name="value"></param>
        public CreateXElementPatch(TPatchValue value) : base(value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateXElementPatch{T,L,AV,TG}"/> class.
        /// </summary>
        /// <param name="parent">The parent patch of this patch.</param>
        /// <param name="location">The specific location in the data of the parent patch which will be used by this patch.</param>
        /// <param name="value">The action value used by the create XElement action.</param>
        /// <param name="target">The target value used by the create XElement action.</param>
        /// <param name="xElementAction">The action which will be used to create a new XElement.</param>
        /// <exception cref="System.ArgumentNullException">parent</exception>
        public CreateXElementPatch(AbstractPatch<TPatchValue> parent, TLocation location, TActionValue value, TTarget target, IPatchCreateXElementAction<TPatchValue, TLocation, TActionValue, TTarget> xElementAction)
            : base(parent, location, value)
        {
            // xElementAction is not checked for null here. A null action is reported through
            // HasAction and HasInverseAction instead.
            Target = target;
            _createXElementAction = xElementAction;
        }

        #region Overrides of BasePatch<T,L,AV>
        /// <summary>
        /// Applies the patch, which can be an asynchronous task. This start the execution of the patch. Execution is based
        /// on the <see cref="BasePatch{T,L,AV}.ActionValue">ActionValue</see>.
        /// </summary>
        /// <returns>The value of the patch.</returns>
        public override TPatchValue Action()
        {
            // Runs against the parent patch, so the action works on the parent's value at this
            // patch's location.
            return _createXElementAction.Execute(Parent, Location, ActionValue, Target);
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a valid action method.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has a valid action method; otherwise, <c>false</c>.
        /// </value>
        public override bool HasAction
        {
            get
            {
                return _createXElementAction != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a valid inverse action method.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has a valid inverse action method; otherwise, <c>false</c>.
        /// </value>
        public override bool HasInverseAction
        {
            get
            {
                return _createXElementAction != null;
            }
        }

        /// <summary>
        /// Applies the inverse patch, which can be an asynchronous task. This start the reset execution of the patch. 
        /// Execution is based on the <see cref="BasePatch{T,L,AV}.ActionValue">ActionValue</see>. The ActionValue contains the inverse patch value.
        /// </summary>
        /// <returns>The inverse value of the patch.</returns>
        public override TPatchValue InverseAction()
        {
            // If the value of this patch is the global value then no inverse action is defined and
            // therefore this patch need something to do.
            if (ReferenceEquals(default(TPatchValue), Value))
                _createXElementAction.Execute(Parent, Location, ActionValue, Target);

            // Run the inverse action.
            return _createXElementAction.Execute(this, Location, ActionValue, Target);
        }
        #endregion

        /// <summary>
        /// Gets the target element the action needs.
        /// </summary>
        /// <value>
        /// The target element.
        /// </value>
        public TTarget Target 
        {
            get; 
            protected set;
        }
    }
}
