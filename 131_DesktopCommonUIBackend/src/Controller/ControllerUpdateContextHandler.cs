/*
 * Guards two-way updates between view models and controllers with a stack of nested update
 * contexts. Each public entry pushes a context, runs its actions, and pops the context in a
 * finally block. At root depth the actions run, while property and controller updates requested
 * from deeper levels are skipped and counted. A root command runs its controller update only if
 * such skips occurred, and the count resets whenever the stack empties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Desktop.Common.UI.Backend.Controller
{
    public class ControllerUpdateContextHandler : IControllerUpdateContextHandler
    {
        /// <summary>
        /// Each entry is "context.caller", where caller is the public method that opened it, so
        /// depth 1 means the root update.
        /// </summary>
        private readonly Stack<string> _updateContextStack;
        /// <summary>
        /// Counts updates skipped at depth above 1 since the stack was last empty; it is zero
        /// whenever the stack is empty.
        /// </summary>
        private int _numberOfSkippedUpdates;

        public ControllerUpdateContextHandler()
        {
            _updateContextStack = new Stack<string>();
        }

        private static string GetUpdateContextId(string context, string caller)
        {
            return context + "." + caller;
        }

        private int BeginUpdateContext(string context,
                                       [CallerMemberName] string caller = "<unknown caller member name>")
        {
            // EndUpdateContext zeroes the count when the stack empties, so an empty stack with a
            // nonzero count breaks that rule.
            if (_updateContextStack.Count == 0 && _numberOfSkippedUpdates != 0)
            {
                throw new InvalidOperationException(GetType().Name +
                                                    ".BeginUpdateContext: update stack must not be empty");
            }
            var updateContextId = GetUpdateContextId(context, caller);
            _updateContextStack.Push(updateContextId);
            return _updateContextStack.Count;
        }

        private void EndUpdateContext(string context,
                                      [CallerMemberName] string caller = "<unknown caller member name>")
        {
            var updateContextId = GetUpdateContextId(context, caller);
            if (_updateContextStack.Count < 1)
            {
                throw new InvalidOperationException(GetType().Name +
                                                    ".EndUpdateContext: update stack must not be empty");
            }
            // Contexts must close in reverse order of opening, which the finally blocks in the
            // public methods keep for matching calls.
            if (_updateContextStack.Peek() != updateContextId)
            {
                throw new InvalidOperationException(GetType().Name +
                                                    ".EndUpdateContext: expected id:" + updateContextId +
                                                    "; last id: " + _updateContextStack.Last());
            }
            _updateContextStack.Pop();
            // Resetting at the root stops skips from one top-level update from triggering
            // controller updates in the next.
            if (_updateContextStack.Count == 0)
            {
                _numberOfSkippedUpdates = 0;
            }
        }

        private void DoViewModelUpdateUnconditional(Action viewModelUpdateAction)
        {
            if (_updateContextStack.Count < 1)
            {
                throw new InvalidOperationException(GetType().Name + ": update stack must not empty");
            }
            viewModelUpdateAction?.Invoke();
        }

        private void DoViewModelUpdate(Action viewModelUpdateAction)
        {
            if (_updateContextStack.Count < 1)
            {
                throw new InvalidOperationException(GetType().Name + ".DoViewModelUpdate: update stack must not empty");
            }
            // A setter called while a command's view-model action runs is at depth 2, so its
            // view-model update only bumps the count.
            if (_updateContextStack.Count > 1) // we are not at the root context
            {
                _numberOfSkippedUpdates++;
                return;
            }
            viewModelUpdateAction?.Invoke();
        }

        private void DoControllerUpdate(Action controllerUpdateAction, bool withoutSkippedUpdates = false)
        {
            if (_updateContextStack.Count < 1)
            {
                throw new InvalidOperationException(GetType().Name + ".DoControllerUpdate: update stack must not empty");
            }
            if (_updateContextStack.Count > 1) // we are not at the root context
            {
                _numberOfSkippedUpdates++;
                return;
            }
            // At the root, a command's controller update runs only when nested updates were
            // skipped. Property setters force it through withoutSkippedUpdates.
            if (_numberOfSkippedUpdates > 0 || withoutSkippedUpdates)
            {
                controllerUpdateAction?.Invoke();
            }
        }

        /// <summary>
        /// Runs the view-model update at any depth without changing the count. Setters it triggers
        /// run at depth 2 or more and are skipped, so the refresh does not push values back to the
        /// controller.
        /// </summary>
        public void HandleViewModelUpdateForChangedControllerData(Action viewModelUpdate,
                                                                  [CallerMemberName] string change = "<unknown>")
        {
            BeginUpdateContext(change);
            try
            {
                DoViewModelUpdateUnconditional(viewModelUpdate);
            }
            finally
            {
                EndUpdateContext(change);
            }
        }

        public void HandleViewModelCommand(Action viewModelUpdate, Action controllerUpdate,
                                           [CallerMemberName] string command = "<unknown>")
        {
            // Commands must start at the root. When nested, the just-pushed context is popped
            // before throwing so the stack stays balanced.
            if (BeginUpdateContext(command) != 1)
            {
                EndUpdateContext(command);
                throw new InvalidOperationException(GetType().Namespace + "." + GetType().Name +
                                                    ": method must not be called nested in another update");
            }
            try
            {
                DoViewModelUpdateUnconditional(viewModelUpdate);
                DoControllerUpdate(controllerUpdate);
            }
            finally
            {
                EndUpdateContext(command);
            }
        }

        public void HandleViewModelPropertySetter(Action viewModelUpdate, Action controllerUpdate,
                                                  [CallerMemberName] string property = null)
        {
            BeginUpdateContext(property);
            try
            {
                if (viewModelUpdate != null)
                {
                    DoViewModelUpdate(viewModelUpdate);
                }
                // At the root the controller update always runs; when nested, both actions are
                // skipped and counted.
                DoControllerUpdate(controllerUpdate, true);
            }
            finally
            {
                EndUpdateContext(property);
            }
        }
    }
}
