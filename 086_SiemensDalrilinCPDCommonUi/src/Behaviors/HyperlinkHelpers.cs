/*
 * Lets XAML make a Hyperlink open its URI when clicked, with no code-behind. Setting the attached
 * OpenUriOnClick flag to true subscribes one shared static handler to the link's RequestNavigate
 * event, and setting it back to false removes that handler. The handler passes the event's Uri to
 * the Launch extension and marks the event handled. A SystemException raised along the way is
 * logged as a warning instead of escaping into the UI.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Just some attached behavior that can be used in WPF where there's no code behind at hand (e.g. ControlTemplate)
/// and where you have no control over the place where the hyperlink will be used (needed for reusable templates).
/// </summary>
public static class HyperlinkHelpers
{
    #region Properties
    /// <summary>
    /// Defaults to false. The changed callback runs only when the stored value really changes, so
    /// setting true twice never subscribes twice.
    /// </summary>
    public static readonly DependencyProperty OpenUriOnClickProperty = 
        DependencyProperty.RegisterAttached
        (
            "OpenUriOnClick", 
            typeof(bool), 
            typeof(HyperlinkHelpers),
            new PropertyMetadata(false, OnOpenUriOnClickChanged)
        );
    #endregion


    #region Getter & Setter Methods
    public static bool GetOpenUriOnClick(DependencyObject obj)
    {
        return (bool)obj?.GetValue(OpenUriOnClickProperty);
    }

    public static void SetOpenUriOnClick(DependencyObject obj, bool value)
    {
        obj?.SetValue(OpenUriOnClickProperty, value);
    }
    #endregion

    #region Event Helper Methods

    private static void OnOpenUriOnClickChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        // Elements other than Hyperlink can carry the flag, but nothing is wired for them.
        if (sender is not Hyperlink hyperlink)
        {
            return;
        }

        if ((bool)args.NewValue)
        {
            WeakEventManager<Hyperlink, System.Windows.Navigation.RequestNavigateEventArgs>.AddHandler(hyperlink, nameof(Hyperlink.RequestNavigate), OnRequestNavigate);
        }
        else
        {
            WeakEventManager<Hyperlink, System.Windows.Navigation.RequestNavigateEventArgs>.RemoveHandler(hyperlink, nameof(Hyperlink.RequestNavigate), OnRequestNavigate);
        }
    }

    private static void OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs args)
    {
        try
        {
            var uri = args.Uri;
            // A null Uri launches nothing, and the event is still marked handled.
            uri?.Launch();
            // This is reached only if Launch returned without throwing; otherwise the event stays
            // unhandled.
            args.Handled = true;
        }
        catch (SystemException ex)
        {
            CPDLogger.Warn(ex, "Failed to open installation guidelines link");
        }
    }

    #endregion
}
