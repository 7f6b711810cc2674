/*
 * Adds horizontal scrolling to the first ScrollViewer found inside a FrameworkElement, either as
 * an explicit behavior or through the attached Enable property, which creates one. Setup
 * subscribes to the viewer's mouse events. While the pointer is over the viewer, a window message
 * hook turns each m_WM_MOUSEHWEEL message into a sideways step of ScrollFactor, and Ctrl plus the
 * ordinary wheel scrolls sideways by the wheel delta. Leaving the viewer removes the hook. Both
 * routes go through ScrollHorizontally, which does nothing while any ComboBox inside the viewer
 * has its drop-down open.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;
#nullable disable

public class EnhancedScrollBehavior : BehaviorBase<FrameworkElement>
{
    #region Constants

    private const int m_DefaultScrollFactor = 20;
    private const int m_WM_MOUSEHWEEL = 0x020E;
    #endregion
    /// <summary>
    /// Step size, in offset units, applied per hook message; instances created through Enable keep
    /// the default of 20.
    /// </summary>
    public static readonly DependencyProperty ScrollFactorProperty = DependencyProperty.Register(nameof(ScrollFactor),
        typeof(int), typeof(EnhancedScrollBehavior), new PropertyMetadata(m_DefaultScrollFactor));

    public int ScrollFactor
    {
        get
        {
            return (int)GetValue(ScrollFactorProperty);
        }
        set
        {
            SetValue(ScrollFactorProperty, value);
        }
    }

    private ScrollViewer m_ScrollViewer;
    private HwndSource m_HwndSource;
    /// <summary>
    /// Kept in a field so MouseLeave removes the same delegate instance that MouseEnter added.
    /// </summary>
    private HwndSourceHook m_Hook;


    public static bool GetEnable ( DependencyObject obj )
    {
        if ( obj == null )
            return false;

        return ( bool )obj.GetValue( EnableProperty );
    }

    public static void SetEnable ( DependencyObject obj, bool value )
    {
        obj?.SetValue( EnableProperty, value );
    }

    public static readonly DependencyProperty EnableProperty = DependencyProperty.RegisterAttached(
        "Enable", typeof( bool ), typeof( EnhancedScrollBehavior ), new UIPropertyMetadata( false, OnEnabledChanged ) );

    /// <summary>
    /// Enabling adds a behavior only when the element has no EnhancedScrollBehavior yet, so
    /// repeated true values never stack handlers; disabling removes the first one found.
    /// </summary>
    private static void OnEnabledChanged ( DependencyObject d, DependencyPropertyChangedEventArgs e )
    {
        if ( d is not FrameworkElement element )
            return;
        var enabled = ( bool )e.NewValue;
        var behaviors = Interaction.GetBehaviors( element );

        if ( enabled )
        {
            if ( !behaviors.OfType<EnhancedScrollBehavior>().IsNullOrEmpty() )
                return;

            behaviors.Add( new EnhancedScrollBehavior() );
        }
        else
        {
            behaviors.Remove( behaviors.OfType<EnhancedScrollBehavior>().FirstOrDefault() );
        }
    }

    public static bool GetVerticalEnable ( DependencyObject obj )
    {
        if ( obj == null )
            return false;

        return ( bool )obj.GetValue( VerticalEnableProperty );
    }

    public static void SetVerticalEnable ( DependencyObject obj, bool value )
    {
        obj?.SetValue( VerticalEnableProperty, value );
    }

    public static readonly DependencyProperty VerticalEnableProperty = DependencyProperty.RegisterAttached(
        "VerticalEnable", typeof( bool ), typeof( EnhancedScrollBehavior ), new UIPropertyMetadata( false, OnEnabledChangedVertical ) );

    /// <summary>
    /// A change to VerticalEnable, to true or false, only calls BringIntoView on the element; it
    /// does not attach or configure any behavior.
    /// </summary>
    private static void OnEnabledChangedVertical ( DependencyObject d, DependencyPropertyChangedEventArgs e )
    {
        if ( d is FrameworkElement element )
        {
            element.BringIntoView();
        }
    }

    public void ScrollHorizontally ( double delta )
    {
        if( m_ScrollViewer == null )
        {
            return;
        }

        // Skipped while a descendant drop-down is open, so wheeling over an open list does not
        // move the viewer beneath it.
        if( !m_ScrollViewer.FindChildrenOfType<ComboBox>().Any( comboBox => comboBox.IsDropDownOpen ) )
        {
            m_ScrollViewer.ScrollToHorizontalOffset( m_ScrollViewer.HorizontalOffset + delta );
        }
    }

    protected override void OnSetup ()
    {
        // Only the first ScrollViewer descendant is used; without one no handlers are attached and
        // the behavior stays inert.
        m_ScrollViewer = AssociatedObject.FindChildOfType<ScrollViewer>();
        if ( m_ScrollViewer == null )
            return;
        m_ScrollViewer.MouseEnter      += OnScrollViewerMouseEnter;
        m_ScrollViewer.MouseLeave      += OnScrollViewerMouseLeave;
        m_ScrollViewer.PreviewMouseWheel += OnScrollViewerPreviewMouseWheel;
    }

    protected override void OnCleanup ()
    {
        if ( m_ScrollViewer != null )
        {
            m_ScrollViewer.MouseEnter      -= OnScrollViewerMouseEnter;
            m_ScrollViewer.MouseLeave      -= OnScrollViewerMouseLeave;
            m_ScrollViewer.PreviewMouseWheel -= OnScrollViewerPreviewMouseWheel;
            m_ScrollViewer                 =  null;
        }

        m_HwndSource = null;
        m_Hook       = null;
    }

    private void OnScrollViewerMouseEnter ( object sender, MouseEventArgs args )
    {
        // The hook is installed per entry rather than at setup, so messages are intercepted only
        // while the pointer is over the viewer.
        m_HwndSource = PresentationSource.FromDependencyObject( AssociatedObject ) as HwndSource;
        m_Hook       = WindowProc;
        m_HwndSource?.AddHook( m_Hook );
    }

    private void OnScrollViewerMouseLeave ( object sender, MouseEventArgs args )
    {
        m_HwndSource?.RemoveHook( m_Hook );
    }

    private void OnScrollViewerPreviewMouseWheel ( object sender, MouseWheelEventArgs args )
    {
        // Requires exactly Control; Ctrl+Shift falls through to normal wheel handling. A delta of
        // 120 scrolls by -120, that is, left.
        if ( Keyboard.Modifiers == ModifierKeys.Control )
        {
            ScrollHorizontally( args.Delta * -1 );
            args.Handled = true;
        }
    }

    private nint WindowProc ( nint hwnd, int msg, nint wParam, nint lParam, ref bool handled )
    {
        switch ( msg )
        {
        case m_WM_MOUSEHWEEL:
            var factor = ( HIWORD( wParam ) > 0 ? 1 : -1 ) * ScrollFactor;
            ScrollHorizontally( factor );
            // Marking the message handled stops WPF from processing it further; other messages
            // pass through untouched.
            handled = true;
            break;
        }

        return nint.Zero;
    }

    private static int HIWORD ( nint ptr )
    {
        // Takes the signed high 16 bits of wParam; for example, a high word of 0xFF88 becomes
        // -120, giving a step of -ScrollFactor.
        return ( short )( ( ptr.ToInt64() >> 16 ) & 0xffff );
    }
}
