using System;
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors;

/// <summary>
/// Base of the behaviours that run a command for an event of one element (see PreviewMouseDragBehavior,
/// SizeChangedBehavior). The element is held weakly, so the behaviour does not keep it alive.
/// </summary>
public abstract class CommandBehaviorBase<T> where T : UIElement
{
    private readonly WeakReference _targetObject;

    protected CommandBehaviorBase(T targetObject)
    {
        _targetObject = new WeakReference(targetObject);
    }

    public ICommand Command { get; set; }

    public object CommandParameter { get; set; }

    /// <summary>
    /// gets the element, or null when it has been collected
    /// </summary>
    protected T TargetObject => _targetObject.Target as T;

    /// <summary>
    /// Runs the command with the current CommandParameter, when it can execute.
    /// </summary>
    protected virtual void ExecuteCommand()
    {
        if (Command != null && Command.CanExecute(CommandParameter))
        {
            Command.Execute(CommandParameter);
        }
    }
}
