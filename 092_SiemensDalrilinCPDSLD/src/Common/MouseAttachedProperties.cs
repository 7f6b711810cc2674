/*
 * Marks overlapping infeeds in the main circuit view. Setting the attached Register property on a
 * UserControl hooks its Loaded and IsVisibleChanged events. When the control is a MainCircuitView
 * that loads or becomes visible, every infeed in its infeed list is compared with the items
 * SldUtility reports as sharing its Top. Each overlapping pair gets a red border and a shared
 * overlap number, so infeeds overlapping each other end up with the same number.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal class MouseAttachedProperties : DependencyObject
{
    public static readonly DependencyProperty RegisterProperty = DependencyProperty.RegisterAttached("Register", typeof(bool), typeof(MouseAttachedProperties), new PropertyMetadata(RegisterPropertyChanged));

    public static void SetRegister(DependencyObject element, bool value)
    {
        element?.SetValue(RegisterProperty, value);
    }

    public static bool GetRegister(DependencyObject element)
    {
        return (bool)element?.GetValue(RegisterProperty);
    }

    /// <summary>
    /// Runs for any new value of Register, true or false. Only UserControl targets get the event
    /// handlers.
    /// </summary>
    private static void RegisterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is System.Windows.Controls.UserControl mainCircuitView)
        {
            mainCircuitView.Loaded += UserControl_Loaded;
            mainCircuitView.IsVisibleChanged += UserControl_IsVisibleChanged;
        }
    }

    private static void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // CheckOverlapping casts the sender to MainCircuitView, so for any other UserControl the
        // Loaded handler does nothing.
        CheckOverlapping(sender);
    }

    private static void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Rechecks only when the view turns visible, not when it is hidden.
        if (sender is MainCircuitView mainCircuitView && mainCircuitView.IsVisible)
        {
            CheckOverlapping(sender);
        }
    }

    private static void CheckOverlapping(object sender)
    {
        try
        {
            var mainCircuitView = sender as MainCircuitView;
            if (mainCircuitView?.InfeedList?.Items is not null)
            {
                var items = mainCircuitView.InfeedList.Items;
                // The counter starts at 1 and is shared by reference across all infeeds in one
                // pass. Each new overlap group therefore takes the next number, while zero stays
                // free to mean "not overlapping".
                var overlapItemCount = 1;
                foreach (var item in items)
                {
                    if (item is InfeedIecViewModel infeedViewModel)
                    {
                        CheckOverlapWithNextInfeeds(infeedViewModel, items, mainCircuitView, ref overlapItemCount);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception in the scan is logged and swallowed, so a failed check never
            // interrupts loading or showing the view.
            CPD.Common.Logger.CPDLogger.Error(ex, ex.Message);
        }
    }

    private static void CheckOverlapWithNextInfeeds(InfeedIecViewModel refInfeed, System.Collections.IEnumerable items, MainCircuitView mcv, ref int overLapItemCount)
    {
        double refInfeedRight = refInfeed.Left + refInfeed.Width;
        // Every item is cast to InfeedBaseViewModel. An item of another type throws, and the throw
        // lands in the catch of CheckOverlapping.
        var typedItems = items.Cast<InfeedBaseViewModel>();
        var nextInfeeds = SldUtility.GetItemsWithSameTop(refInfeed.Top, refInfeed.Left, typedItems);
        foreach (var nextInfeed in nextInfeeds)
        {
            if (SldUtility.AreTwoInfeedsOverlapping(refInfeed, nextInfeed, refInfeedRight))
            {
                SetOverlappingConstant(refInfeed, nextInfeed, ref overLapItemCount);
                SldUtility.SetInfeedBorder(mcv.InfeedList, refInfeed, Brushes.Red);
                SldUtility.SetInfeedBorder(mcv.InfeedList, nextInfeed, Brushes.Red);
            }
        }
    }

    /// <summary>
    /// If the first infeed has no number yet (0), both infeeds take the current counter and the
    /// counter advances. Otherwise the second infeed inherits the first one's number. Example: A
    /// overlaps B, so both get 1 and the counter becomes 2. Later, with B as reference, B overlaps
    /// C, so C also gets 1.
    /// </summary>
    private static void SetOverlappingConstant(InfeedBaseViewModel infeed1, InfeedBaseViewModel infeed2, ref int overLapItemCount)
    {
        if (infeed1.OverlappingConstant == 0)
        {
            infeed1.OverlappingConstant = overLapItemCount;
            infeed2.OverlappingConstant = overLapItemCount;
            overLapItemCount++;
        }
        else
        {
            infeed2.OverlappingConstant = infeed1.OverlappingConstant;
        }
    }
}
