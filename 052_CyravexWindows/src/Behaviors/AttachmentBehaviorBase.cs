using System;
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors;

/// <summary>
/// Base of the classes that attach a <see cref="CommandBehaviorBase{T}"/> to an element through attached
/// properties (see PreviewMouseDrag, SizeChanged): Behavior() registers the property that holds the element's
/// behaviour, Command() and Parameter() register "Command" and "CommandParameter", which create that behaviour
/// on first use and hand their value on to it.
/// </summary>
/// <typeparam name="TElement">element type the behaviour attaches to</typeparam>
/// <typeparam name="TBehavior">behaviour type; it needs a constructor taking the element</typeparam>
/// <typeparam name="TSelf">the deriving class, owner of the attached properties</typeparam>
public abstract class AttachmentBehaviorBase<TElement, TBehavior, TSelf>
    where TElement : UIElement
    where TBehavior : CommandBehaviorBase<TElement>
{
    protected static DependencyProperty Behavior()
    {
        return DependencyProperty.RegisterAttached(typeof(TBehavior).Name, typeof(TBehavior), typeof(TSelf), null);
    }

    protected static DependencyProperty Command(DependencyProperty behaviorProperty)
    {
        return DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(TSelf),
            new PropertyMetadata((d, e) =>
            {
                var behavior = GetOrCreateBehavior(d, behaviorProperty);
                if (behavior != null)
                {
                    behavior.Command = e.NewValue as ICommand;
                }
            }));
    }

    protected static DependencyProperty Parameter(DependencyProperty behaviorProperty)
    {
        return DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(TSelf),
            new PropertyMetadata((d, e) =>
            {
                var behavior = GetOrCreateBehavior(d, behaviorProperty);
                if (behavior != null)
                {
                    behavior.CommandParameter = e.NewValue;
                }
            }));
    }

    private static TBehavior GetOrCreateBehavior(DependencyObject dependencyObject, DependencyProperty behaviorProperty)
    {
        if (dependencyObject is not TElement element)
        {
            return null;
        }

        if (element.GetValue(behaviorProperty) is not TBehavior behavior)
        {
            behavior = (TBehavior)Activator.CreateInstance(typeof(TBehavior), element);
            element.SetValue(behaviorProperty, behavior);
        }

        return behavior;
    }
}
