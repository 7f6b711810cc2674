// Missing type of this part, written from its subclasses (EnhancedScrollBehavior, OnlyNumberBehaviorBase, SliderDragCompletedValueBehavior):
// a behaviour that sets itself up once its element is loaded and cleans up when the element unloads or the behaviour detaches.
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Calls <see cref="OnSetup"/> when the element is loaded (at once if it already is) and <see cref="OnCleanup"/> when it
/// unloads or the behaviour is detached, each once per setup.
/// </summary>
public abstract class BehaviorBase<T> : Behavior<T> where T : FrameworkElement
{
    private bool m_IsSetup;

    protected abstract void OnSetup();

    protected abstract void OnCleanup();

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
        if (AssociatedObject.IsLoaded)
        {
            Setup();
        }
    }

    protected override void OnDetaching()
    {
        AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
        AssociatedObject.Unloaded -= OnAssociatedObjectUnloaded;
        Cleanup();
        base.OnDetaching();
    }

    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e) => Setup();

    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs e) => Cleanup();

    private void Setup()
    {
        if (m_IsSetup)
        {
            return;
        }

        m_IsSetup = true;
        OnSetup();
    }

    private void Cleanup()
    {
        if (!m_IsSetup)
        {
            return;
        }

        m_IsSetup = false;
        OnCleanup();
    }
}
