/*
 * Adapts parameterless execute and can-execute delegates to the object-parameter base by ignoring
 * the parameter.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands;
public class DelayedDelegateCommand : DelayedDelegateCommand<object>
{
    public DelayedDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod) : base(o => executeMethod(), o => canExecuteMethod())
    {
    }
}
